/*
 * Describes a node in a tree of site elements: id, name, parent id and name, and child elements.
 */
using System;

namespace IxveRix.Services.Sdk.DTO
{
    public sealed class SiteElementDto
    {
        public Guid? ElementGuid { get; set; }

        public string ElementName { get; set; }

        public Guid? ParentGuid { get; set; }

        public string ParentName { get; set; }

        public SiteElementDto[] ChildElements { get; set; }
    }
}
