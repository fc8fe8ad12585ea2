/*
 * Two integer counts, for all users and for active users; zero by default.
 */
namespace IxveRix.Services.Sdk.DTO
{
    public sealed class UserMetricsDto
    {
        public int UserCount { get; set; }

        public int ActiveUserCount { get; set; }
    }
}
