using System;
using IxveRix.Services.Sdk.DTO;
using IxveRix.Services.Sdk.DTO.EARfit;
using IxveRix.Services.Sdk.Helpers;
using IxveRix.Services.Sdk.Services.Authorization;

// Signs in with the seeded user, adds a user, reads it back by id and signs out; then reads a
// secret from the vault that App.config names.
string root = args.Length > 0 ? args[0].TrimEnd('/') + "/" : "http://127.0.0.1:5080/";
var authorization = new AuthorizationService(root + "authorization/");

UserDto admin = await authorization.LoginAsync(new LoginDataDto { Username = "admin@torrador.example", Password = "Welcome-1" });
Console.WriteLine($"Signed in as {admin.Username}");

string userName = $"worker{DateTime.UtcNow:HHmmss}@torrador.example";
Guid userId = await authorization.AddUserAsync(admin.Token, new AddUserDto { Username = userName, Password = "Start-1", CompanyGuid = admin.CompanyGuid });
UserDto added = await authorization.GetUserByIdAsync(admin.Token, userId);
Console.WriteLine($"Added user {added.Username} ({added.Id}) of company {added.CompanyGuid}");

await authorization.LogoutAsync(admin.Token);
Console.WriteLine("Signed out");

Console.WriteLine($"Key Vault secret StorageKey: {KeyVaultHelper.GetKeyValue("StorageKey")}");
