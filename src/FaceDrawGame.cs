/// <summary>
/// Keeps connection settings and an offline flag in one shared static instance, then asks
/// Controller to open the Face Draw scene; the flag reads false until PlayOffline runs.
/// </summary>
public class FaceDrawGame
{
	public string Host { get; private set; }
	public int Port { get; private set; }
	public string AccessToken { get; private set; }

	public bool isOfline { get; private set; }

	public void SetupConnection(string host, int port, string accessToken)
	{
		Host = host;
		Port = port;
		AccessToken = accessToken;
	}

	public void PlayOffline()
    {
		isOfline = true;
		Controller.Instance.GotoFaceDrawScene();
	}

	public void PlayOnline()
    {
		isOfline = false;
		Controller.Instance.GotoFaceDrawScene();
	}

	public static FaceDrawGame Instance = new FaceDrawGame();
}
