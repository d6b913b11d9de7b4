namespace cytanor.report.chart.axis
{
	/// <summary>
	/// The argument checks of the chart model's setters: a required argument that is null, a
	/// colour given as -1 (the "no colour" value), a line style outside the border line styles.
	/// </summary>
	public static class ArgumentChecks
	{
		public static java.lang.IllegalArgumentException CreateNullArgumentException(string name)
		{
			return new java.lang.IllegalArgumentException("Parameter '" + name + "' is null");
		}

		public static java.lang.IllegalArgumentException CreateInvalidValueException(string name)
		{
			return new java.lang.IllegalArgumentException("Parameter '" + name + "' is not a valid color: -1");
		}

		/// <summary>Accepts the border line styles NO_LINE (0) to LINE_STYLE_DOTTED (4).</summary>
		public static void CheckLineStyle(int lineStyle)
		{
			if (lineStyle < 0 || lineStyle > 4)
			{
				throw new java.lang.IllegalArgumentException("Illegal line style: " + lineStyle);
			}
		}
	}
}
