/*
 * Keeps fixed identifiers; the manufacturer Guid is parsed once when the class initializes.
 */
using System;

namespace IxveRix.Services.Sdk
{
    public static class IxveRixIds
    {
        public static class Manufacturers
        {
            public static readonly Guid Torrador = Guid.Parse("21dfdfb0-0d4f-4ba8-9890-c8ee04a23d92");
        }
    }
}
