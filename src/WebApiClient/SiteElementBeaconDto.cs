using System;

namespace IxveRix.Services.Sdk
{
    public class SiteElementBeaconDto
    {
        /// <summary>
        /// Gets or Sets BeaconGuid
        /// </summary>
        /// <value>BeaconGuid</value>
        public System.Guid BeaconGuid { get; set; }

        /// <summary>
        /// Gets or Sets XCoordinate
        /// </summary>
        /// <value>XCoordinate</value>
        public float XCoordinate { get; set; }

        /// <summary>
        /// Gets or Sets YCoordinate
        /// </summary>
        /// <value>YCoordinate</value>
        public float YCoordinate { get; set; }
    }
}
