// The library's one short example: Initialize with the data of a running stand-in (the first
// argument), one request, and what came back.
using System;
using GaldaLia;
using Newtonsoft.Json;

var data = args.Length > 0 ? args[0] : "{\"url\": \"http://127.0.0.1:5080\", \"server_key\": \"stand-in\"}";
await GaldaLia.InitializeWoWonder.Initialize(data, "example.app", false);

var (status, answer) = await Current.GetSettingsAsync();
Console.WriteLine(status + " " + JsonConvert.SerializeObject(answer));
