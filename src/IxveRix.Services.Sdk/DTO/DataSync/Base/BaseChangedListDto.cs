/*
 * Base for every changed-list payload here; it holds only SyncDate, which each derived list
 * inherits.
 */
using System;

namespace IxveRix.Services.Sdk.DTO.DataSync.Base
{
    public class BaseChangedListDto
    {
        public DateTime SyncDate { get; set; }
    }
}
