/// <summary>
/// Plain (non-component) singleton: made on first use, set up once through Initialize.
/// </summary>
public class KJSingleton<T> where T : KJSingleton<T>, new()
{
	private static T singleton;

	public static T Singleton
	{
		get
		{
			if (singleton == null)
			{
				singleton = new T();
			}
			return singleton;
		}
	}

	public static bool HasBeenInitialized { get; private set; }

	public static void Initialize()
	{
		// Marked before OnInitialize, so an override that calls Initialize again returns at once.
		if (HasBeenInitialized)
		{
			return;
		}
		HasBeenInitialized = true;
		Singleton.OnInitialize();
	}

	protected virtual void OnInitialize()
	{
	}
}
