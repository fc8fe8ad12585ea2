/*
 * Enumerations for incidence records: the kind of incidence and whether it is open or closed. Both
 * are numbered from 1, so zero names no member.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.EARfit.Enum
{
    public enum IncidenceType
    {
        Exception                       = 1,
        Question                        = 2,
        EARfitRequest                   = 3,
        EARfitException                 = 4,
        Unknown                         = 5
    }
    public enum IncidenceState
    {
        Open                            = 1,
        Closed                          = 2
    }

}
