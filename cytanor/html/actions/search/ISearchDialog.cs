using System;


namespace cytanor.html.actions.search
{
	/// <summary>
	/// Search dialog that holds the user's search settings and reports results from its
	/// SearchControl.
	/// </summary>
	public interface ISearchDialog
	{
		/// <summary>
		/// Show or hide the serach dialog. Should do nothing if visibility already set.
		/// </summary>
		/// <param name="visible">true if visible; false if it should hide</param>
		void requestShow( bool visible );

		/// <summary>
		/// Flag if the dialog is visible. 
		/// </summary>
		/// <returns>true, if visible; false if it is not visible</returns>
		bool isVisible();

		/// <summary>
		/// Get the current search string.
		/// </summary>
		/// <returns>the search string</returns>
		String getSearchString();

		/// <summary>
		/// Flag if the search string are regexp patterns.
		/// </summary>
		/// <returns>one of the PATTERN_ static values.</returns>
		int getPatternType();

		/// <summary>
		/// Flag if the search should perform case sensitiv.
		/// </summary>
		/// <returns>true when performing on a case sensitiv pattern; false if not</returns>
		bool isCaseSensitive();

		/// <summary>
		/// Flag if the search performs forward or backward.
		/// </summary>
		/// <returns>true for forward searching; false for backward</returns>
		bool isForward();

		/// <summary>
		/// Set the search contoller
		/// </summary>
		/// <param name="sc"></param>
		void setController( SearchControl sc );

		/// <summary>
		/// Notify the search dialog about the number of matches in a search.
		/// </summary>
		/// <param name="count">the number of matches</param>
		void notifyMatches( int count );

		/// <summary>
		/// Clear the current search state.
		/// </summary>
		void clear();

		/// <summary>
		/// Close the dialog and perform all dispose tasks.
		/// </summary>
		void close();

        /// <summary>
        /// Pattern type values returned by getPatternType; PATTERN_NONE, value 0, is the first of
        /// the set.
        /// </summary>
        public const int PATTERN_NONE = 0;

        /// <summary>
        /// Pattern type for a simple search string, value 1.
        /// </summary>
        public const int PATTERN_SIMPLE = 1;

        /// <summary>
        /// Pattern type for a regular expression search string, value 2.
        /// </summary>
        public const int PATTERN_REGEXP = 2;
	}

}
