/*
 * Declares asynchronous app registration from a token and request data, returning a bool.
 */
using IxveRix.Services.Sdk.DTO;
using System.Threading.Tasks;

namespace IxveRix.Services.Sdk.Interfaces
{

    public interface IAppService
    {
        Task<bool> RegisterAsync(string token, RegisterAppDto requestData);
    }
}
