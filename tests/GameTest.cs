using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using PygmyMonkey.AdvancedBuilder;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the host does, with its saved settings in a temporary folder of
/// its own, and ends every object afterwards.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string m_sPrefsFolder = Directory.CreateTempSubdirectory("maths-prefs").FullName;

	protected GameTest()
	{
		PlayerLoop.Clear();
		PlayerPrefs.folder = m_sPrefsFolder;
		Scenes.Install();
		AppParameters.Get.releaseType = string.Empty;
		AppSettings.Load();
		AppSettings.app_is_starting = true;
		AndroidStringsReader.InitLocalization("en");
		Application.openedURLs.Clear();
		Application.quitRequested = false;
	}

	public void Dispose()
	{
		PlayerLoop.Clear();
		AppParameters.Get.releaseType = string.Empty;
		AppConfig.Platform = AppConfig.PF_ANDROID;
		Directory.Delete(m_sPrefsFolder, true);
	}

	/// <summary>Builds the scene with the host's scene code and runs its first frame.</summary>
	protected static T Load<T>(string sScene) where T : MonoBehaviour
	{
		Assert.True(PlayerLoop.LoadSceneNow(sScene));
		PlayerLoop.Frame(0.02f);
		return (T)Scenes.script;
	}

	protected static void Frames(float fSeconds, float fDeltaTime = 0.05f)
	{
		for (float f = 0; f < fSeconds - 0.0001f; f += fDeltaTime)
		{
			PlayerLoop.Frame(fDeltaTime);
		}
	}

	protected static string Shown()
	{
		return string.Join("\n", Scenes.VisibleTexts());
	}

	protected static void Hold(PrefTimedButton button, float fSeconds)
	{
		button.OnPointerDown(new PointerEventData());
		Frames(fSeconds);
		if (button.isActiveAndEnabled)
		{
			button.OnPointerUp(new PointerEventData());
		}
	}

	/// <summary>Reloads the saved settings, as a restart does.</summary>
	protected static void Restart()
	{
		PlayerPrefs.folder = PlayerPrefs.folder;
		AppSettings.Load();
	}
}

/// <summary>
/// Serves one HTTP answer on 127.0.0.1 and points the test's proxy setting at it, so that the
/// request for the named host never leaves this machine. A null answer never replies.
/// </summary>
public sealed class ProxyServer : IDisposable
{
	readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
	readonly IWebProxy m_oldProxy = HttpClient.DefaultProxy;
	public string requestLine;

	public ProxyServer(string sResponse)
	{
		m_listener.Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)m_listener.LocalEndpoint).Port);
		Task.Run(() => Serve(sResponse));
	}

	async Task Serve(string sResponse)
	{
		using TcpClient client = await m_listener.AcceptTcpClientAsync();
		NetworkStream stream = client.GetStream();
		StringBuilder request = new StringBuilder();
		byte[] buffer = new byte[4096];
		while (!request.ToString().Contains("\r\n\r\n"))
		{
			request.Append(Encoding.ASCII.GetString(buffer, 0, await stream.ReadAsync(buffer)));
		}
		requestLine = request.ToString().Split("\r\n")[0];
		if (sResponse == null)
		{
			await Task.Delay(-1);
		}
		await stream.WriteAsync(Encoding.UTF8.GetBytes(sResponse));
	}

	public static string Ok(string sBody)
	{
		return "HTTP/1.1 200 OK\r\nContent-Length: " + Encoding.UTF8.GetByteCount(sBody) + "\r\nConnection: close\r\n\r\n" + sBody;
	}

	public void Dispose()
	{
		HttpClient.DefaultProxy = m_oldProxy;
		m_listener.Stop();
	}
}
