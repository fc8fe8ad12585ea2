/*
 * Holds both an int and a Guid id, a product model id and a file name.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ArtifactDto
    {
        public int ArtifactId { get; set; }

        public Guid ArtifactGuid { get; set; }

        public Guid ProductModelGuid { get; set; }

        public string FileName { get; set; }
    }
}
