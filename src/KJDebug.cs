/*
 * A singleton holding a static IsActive switch and an empty serializable debug profile.
 */
using System;

public class KJDebug : KJSingleton<KJDebug>
{
	[Serializable]
	public class DebugProfile
	{
	}

	public static bool IsActive;

	public DebugProfile debugProfile;
}
