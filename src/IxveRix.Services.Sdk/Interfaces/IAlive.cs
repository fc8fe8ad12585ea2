/*
 * Contract for a service that reports its status through an asynchronous check.
 */
using System.Threading.Tasks;
using IxveRix.Services.Sdk.DTO;

namespace IxveRix.Services.Sdk.Interfaces
{
    public interface IAlive
    {
        Task<ServiceStatusDto> IsAlive();
    }
}
