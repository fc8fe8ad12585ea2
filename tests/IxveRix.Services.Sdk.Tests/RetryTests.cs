/*
 * Checks the retry behaviour of WebApiClientWithRetries against a local HttpListener that answers
 * a scripted sequence of status codes and counts the requests it receives. The 503 test expects
 * two requests and the body of the later 200. The 401 test expects exactly one request and a typed
 * exception. The timeout test points the client at a TCP socket that accepts but never replies,
 * and expects cancellation inside five seconds. StartListener is internal, so other test classes
 * in the assembly can use it too.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Runtime.CompilerServices;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using IxveRix.Services.Sdk.Exceptions;
using Xunit;

namespace IxveRix.Services.Sdk.Tests
{
    // N2: WebApiClientWithRetries retries a failed request, but not a 401.
    public class RetryTests
    {
        [Fact]
        public async Task RetriesAfterServiceUnavailableAndReturnsTheLaterSuccess()
        {
            // The first request gets 503 and every later one falls through to the default 200 with
            // body "ok".
            var (url, requests) = StartListener(503, 200);

            string answer = await new WebApiClientWithRetries(url).SendRawRequestAsync<string>("value", HttpMethod.Get, null);

            Assert.Equal("ok", answer);
            // Two requests means exactly one retry, and no further request once the 200 has
            // arrived.
            Assert.Equal(2, requests.Value);
        }

        [Fact]
        public async Task DoesNotRetryUnauthorized()
        {
            var (url, requests) = StartListener(401);

            await Assert.ThrowsAsync<UnauthorizedCommunicationException>(() =>
                new WebApiClientWithRetries(url).SendRawRequestAsync<string>("value", HttpMethod.Get, "token"));
            // A 401 must end the call at once, so the listener sees only the first request.
            Assert.Equal(1, requests.Value);
        }

        [Fact]
        public async Task StopsWhenTheRequestTimesOut()
        {
            // Port 0 lets the OS pick a free port. Connections wait in the backlog and are never
            // read or answered, so the request can only end by giving up.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            var watch = Stopwatch.StartNew();

            // ThrowsAnyAsync also accepts subclasses such as TaskCanceledException, which
            // HttpClient raises when a request is cancelled.
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() =>
                new WebApiClientWithRetries($"http://127.0.0.1:{((IPEndPoint)silent.LocalEndpoint).Port}/", 1).SendRawRequestAsync<string>("value", HttpMethod.Get, null));
            // Passing Elapsed as the message shows the actual time if the test fails.
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5), watch.Elapsed.ToString());
            silent.Stop();
        }

        // Answers the statuses given in turn (204 with no body and no content type), then 200 "ok"; the counter counts the requests.
        internal static (string Url, StrongBox<int> Requests) StartListener(params int[] statuses)
        {
            // Binding to port 0 and stopping at once yields a free port number for the
            // HttpListener prefix, which needs an explicit port. Another process could take the
            // port between Stop and Start.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = $"http://127.0.0.1:{port}/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            var requests = new StrongBox<int>();
            // The loop is never awaited or stopped and keeps serving for the rest of the test run.
            // The test reads the shared counter after the client call returns.
            Task.Run(async () =>
            {
                while (true)
                {
                    HttpListenerContext context = await listener.GetContextAsync();
                    // The request count is the index into the script. With statuses {503, 200},
                    // request 0 gets 503, request 1 gets 200, and any request past the end gets
                    // 200.
                    int status = requests.Value < statuses.Length ? statuses[requests.Value] : 200;
                    requests.Value++;
                    // The quoted "ok" is a JSON string, so a client deserializing to string gets
                    // ok.
                    byte[] body = Encoding.UTF8.GetBytes(status == 200 ? "\"ok\"" : "failed");
                    context.Response.StatusCode = status;
                    // A 204 response must carry no body, so its content type and body are skipped.
                    if (status != 204)
                    {
                        context.Response.ContentType = "application/json";
                        await context.Response.OutputStream.WriteAsync(body);
                    }
                    context.Response.Close();
                }
            });
            return (url, requests);
        }
    }
}
