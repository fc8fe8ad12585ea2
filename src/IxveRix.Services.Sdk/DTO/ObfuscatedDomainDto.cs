/*
 * Holds a single Domain string; no other data or logic.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class ObfuscatedDomainDto
    {
        public string Domain { get; set; }
    }
}
