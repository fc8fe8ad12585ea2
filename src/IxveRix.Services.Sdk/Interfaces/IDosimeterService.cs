using IxveRix.Services.Sdk.DTO;
using System.Threading.Tasks;

namespace IxveRix.Services.Sdk.Interfaces
{
    /// <summary>
    /// The XML is passed as a URL string rather than as bytes or a stream. Like the diagnostic
    /// service, this contract has no IAlive base.
    /// </summary>
    public interface IDosimeterService
    {
        /// <summary>
        /// Processes a dosimeter xml file that contains noise data information and saves it in the dosimeter information hierarchy. 
        /// </summary>
        /// <param name="token">Token needed for authentication in WebServices.</param>
        /// <param name="fileUrl">Xml file url that contains noise data information.</param>
        Task<DosimetryResultDto> ImportMeasurementResultAsync(string token, string fileUrl);
    }
}
