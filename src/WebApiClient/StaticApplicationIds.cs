/*
 * Exposes two fixed application identifiers, each parsed anew from a constant string on every
 * read.
 */
using System;

namespace IxveRix.Services.Sdk
{
    public static class StaticApplicationIds
    {
        public static Guid IxveRixApplicationId => Guid.Parse("00000000-1111-0000-0000-000000000001");

        public static Guid HelixApplicationId => Guid.Parse("00000000-1111-0000-0000-000000000002");
    }
}
