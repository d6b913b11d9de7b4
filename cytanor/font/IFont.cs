namespace cytanor.font
{
	/// <summary>
	/// A font whose metrics the PDF writer's font layout reads (TrueTypeFont2 and the layouts the
	/// font cache makes).
	/// </summary>
	public interface IFont
	{
	}
}
