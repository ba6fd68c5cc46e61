/*
 * Checks that, with reporting turned on, HealthReport.Send delivers a body carrying the plug-in
 * version and the leaving flag to the configured URL. The test finds a free loopback port, listens
 * on it, points the Diagnostics settings there, and afterwards turns reporting off and restores
 * the default URL.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using PassiveTree;
using Xunit;

[Collection("plug-in")]
public class HealthReportTests
{
	[Fact]
	public void AnEnabledReportIsPostedToTheConfiguredAddress()
	{
		var config = Loaded.Plugin.Config;
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		// The TCP listener only finds a free port number, and it is stopped so that the HTTP
		// listener can bind that port.
		free.Stop();
		using var listener = new HttpListener();
		listener.Prefixes.Add($"http://127.0.0.1:{port}/health/");
		listener.Start();
		config.TryGetEntry<string>("Diagnostics", "HealthReportUrl", out var url);
		config.TryGetEntry<bool>("Diagnostics", "HealthReport", out var on);
		url.Value = $"http://127.0.0.1:{port}/health/";
		on.Value = true;
		try
		{
			HealthReport.Send(leaving: true);
			var got = listener.GetContextAsync();
			// Waits up to ten seconds for the request to arrive before reading its body.
			Assert.True(got.Wait(10000));
			string body = new StreamReader(got.Result.Request.InputStream).ReadToEnd();
			got.Result.Response.Close();
			Assert.Contains("version=" + Plugin.VERSION, body);
			Assert.Contains("leaving=True", body);
		}
		finally { on.Value = false; url.Value = (string)url.DefaultValue; }
	}
}
