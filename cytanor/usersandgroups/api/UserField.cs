/*
 * Abstract base for user profile fields, keyed by a search tag or a string; the one-argument
 * constructors use a null default value.
 */
using cytanor.search;

namespace cytanor.usersandgroups.api
{
	public abstract class UserField : Field
	{
		public UserField(SearchTag searchTag, object defaultValue) : base(searchTag, defaultValue)
		{
		}

		public UserField(string key, object defaultValue) : base(key, defaultValue)
		{
		}

		public UserField(string key) : this(key, null)
		{
		}

		public UserField(SearchTag searchTag) : this(searchTag, null)
		{
		}
	}
}
