// Stand-in back end: an error answered with its HTTP status.
namespace IxveRix.Backend.Stub
{
    public sealed class StubException : Exception
    {
        public StubException(int status, string message) : base(message)
        {
            Status = status;
        }

        public int Status { get; }
    }
}
