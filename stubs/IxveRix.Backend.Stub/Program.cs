// Stand-in for the IxveRix back end: `dotnet run --project stubs/IxveRix.Backend.Stub -- --urls http://127.0.0.1:5080`
IxveRix.Backend.Stub.BackendStub.Create(args).Run();
