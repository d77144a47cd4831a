/// <summary>
/// Base for named commands whose subclasses override Execute and Undo, which do nothing by default.
/// </summary>
public class KJCommand
{
	public string name = "Untitled Command";

	public virtual void Execute()
	{
	}

	public virtual void Undo()
	{
	}
}
