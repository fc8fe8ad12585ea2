using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;

namespace IxveRix.Services.Sdk.Interfaces
{
    /// <summary>
    /// Unlike the company and device services, this has no IAlive or ISelfDescribedService base.
    /// SendEMailAsync returns a plain Task, so it reports no result.
    /// </summary>
    public interface IDiagnosticService
    {
        /// <summary>
        /// Sends the email information.
        /// </summary>
        Task SendEMailAsync(string token, EMailDto emailDto);
    }
}
