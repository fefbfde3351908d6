using System;

/// <summary>
/// The game's bridge to the platform SDK: sign-in, the app's version, the device's network and the
/// full-package download. Results come back through the static events and GameSceneManager.OnLoginCallback.
/// </summary>
public class LoginAdapter
{
	public delegate void LoginCallback(LoginParam param);

	public static event Action<string> OnCheckVersion;
	public static event Action<string> OnLoginFailCallback;
	public static event Action<int, string> OnGetGameVersion;
	public static event Action<bool> OnInitFnCallback;

	static LoginAdapter mInstance;

	public static LoginAdapter instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new LoginAdapter();
			}
			return mInstance;
		}
	}

	public void BeginRequestLogin()
	{
		if (OnInitFnCallback != null)
		{
			OnInitFnCallback(true);
		}
		if (OnGetGameVersion != null)
		{
			OnGetGameVersion(GetVersionCode(), GetVersionName());
		}
		PlatformSignIn.Login(OnPlatformLogin);
	}

	// An empty account is handed on as it is: the login screen treats an empty suid as a failed sign-in.
	void OnPlatformLogin(string account)
	{
		LoginParam param = new LoginParam();
		param.username = account;
		param.suid = account;
		param.timestamp = DateTime.UtcNow.Ticks.ToString();
		if (GameSceneManager.OnLoginCallback != null)
		{
			GameSceneManager.OnLoginCallback(param);
		}
	}

	public string GetVersionName()
	{
		return PlatformSignIn.VersionName;
	}

	public int GetVersionCode()
	{
		return PlatformSignIn.VersionCode;
	}

	public NETTYPE GetNetworkType()
	{
		return (NETTYPE)PlatformSignIn.NetworkType;
	}

	public void DownLoadFullApk(string domain, string apkName)
	{
		if (!PlatformSignIn.DownloadFullApk(domain, apkName) && OnCheckVersion != null)
		{
			OnCheckVersion("-3");
		}
	}
}
