/*
 * Plain data carrier for sync entities that holds only a type string.
 */
using System;


namespace IxveRix.Services.Sdk.DTO.DataSync.Base
{
    public class BaseSyncEntityDto
    {
        public string Type { get; set; }
    }
}
