/// <summary>
/// Keeps the song, emo and pos choices and the host, port and token in one shared static instance.
/// It records whether the next Face Dance scene runs offline, which starts as true, and then asks
/// Controller to open that scene.
/// </summary>
public class FacedanceGame
{
	public bool IsOffLine = true;

	public string NameSong { get; private set; }
	public int Emo { get; private set; }
	public int Pos { get; private set; }


	public string Host { get; private set; }
	public int Port { get; private set; }
	public string AccessToken { get; private set; }


	public void InitFacedance(string nameSong, int emo, int pos)
	{
		NameSong = nameSong;
		Emo = emo;
		Pos = pos;
	}

	public void SetupConnection(string host, int port, string accessToken)
	{
		Host = host;
		Port = port;
		AccessToken = accessToken;
	}

	public void PlayOnline()
	{
		IsOffLine = false;
		Controller.Instance.GotoFaceDanceScene();
	}

	public void PlayOffline()
	{
		IsOffLine = true;
		Controller.Instance.GotoFaceDanceScene();
	}

	public static FacedanceGame Instance = new FacedanceGame();
}
