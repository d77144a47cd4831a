/// <summary>
/// Shared delegate types of the KJ toolkit.
/// </summary>
public static class KJ
{
	public delegate void VoidDelegate();
}
