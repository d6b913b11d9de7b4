/*
 * Holds two form appearance objects, a normal one and a down one, as plain fields that start null
 * and are read and replaced only through their getter and setter pairs.
 */
using java.lang;
using cytanor.report.renderer.pdf.model;

namespace cytanor.report.renderer.pdf.interactive;

public class AppearanceStates2 : Object
{
	private FormXObject normalAppearance;

	private FormXObject downAppearance;

	public AppearanceStates2()
	{
	}

	public virtual FormXObject GetNormalAppearance()
	{
		return normalAppearance;
	}

	public virtual void SetNormalAppearance(FormXObject appearance)
	{
		normalAppearance = appearance;
	}

	public virtual FormXObject GetDownAppearance()
	{
		return downAppearance;
	}

	public virtual void SetDownAppearance(FormXObject appearance)
	{
		downAppearance = appearance;
	}
}
