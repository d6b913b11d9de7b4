/*
 * A named group of permissions with a sort position and a resource bundle for its display name.
 * The internal constructors validate their input and reject the key of the built-in default
 * category. That default category is created once in the static constructor by a private
 * constructor. The private constructor skips the reserved-key check and uses this package's
 * Translations bundle. getDisplayName reads "PermissionCategories.<key>" for the thread's locale
 * and falls back to the raw key.
 */
using cytanor.classloader;
using cytanor.http.servlet;
using java.lang;
using java.util;

namespace cytanor.permissions
{

	public class PermissionCategory : java.lang.Object
	{
		internal static PermissionCategory defaultCategory;

		/// <summary>
		/// This runs before any instance constructor, so defaultCategory is already set when the
		/// reserved-key check reads it.
		/// </summary>
		static PermissionCategory()
		{
			PermissionCategory.defaultCategory = new PermissionCategory("default");
		}

		public virtual int getSortId()
		{
			return this.sortId;
		}

		/// <summary>
		/// Key and bundle name must be non-null and not blank after trimming, and caller must be
		/// non-null. The key must not equal "default", compared exactly and case-sensitively.
		/// </summary>
		internal PermissionCategory(string key, int sortId, string resourceBundleName, object caller)
		{
			if (key == null)
			{
				throw new java.lang.IllegalArgumentException("category key must not be null");
			}
			if (java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim(key)))
			{
				throw new java.lang.IllegalArgumentException("category key must not be empty after trim");
			}
			if (key.Equals(PermissionCategory.defaultCategory.getKey()))
			{
				throw new java.lang.IllegalArgumentException("given key is reserved by DEFAULT category");
			}
			if (resourceBundleName == null)
			{
				throw new java.lang.IllegalArgumentException("resource bundle name must not be null");
			}
			if (java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim(resourceBundleName)))
			{
				throw new java.lang.IllegalArgumentException("resource bundle name must not be empty after trim");
			}
			if (caller == null)
			{
				throw new java.lang.IllegalArgumentException("caller must not be null");
			}
			this.key = key;
			this.sortId = sortId;
			this.resourceBundleName = resourceBundleName;
			this.caller = caller;
		}

		/// <summary>
		/// Categories created without a sort position get 10000, the same value the default
		/// category uses.
		/// </summary>
		internal PermissionCategory(string key, string resourceBundleName, object caller) : this(key, 10000, resourceBundleName, caller)
		{
		}

		internal virtual string getKey()
		{
			return this.key;
		}

		internal virtual string getDisplayName()
		{
			try
			{
				// caller is passed as the loading context for the bundle lookup.
				ResourceBundle bundle = LoaderUtils.getBundle(this.resourceBundleName, ClientLocale.getThreadLocale(), this.caller);
				return bundle.getString("PermissionCategories." + this.key);
			}
			catch (MissingResourceException)
			{
				return this.key;
			}
		}

		/// <summary>
		/// This is used only for the default category, which would otherwise fail the reserved-key
		/// check against itself.
		/// </summary>
		private PermissionCategory(string key)
		{
			if (key == null)
			{
				throw new java.lang.IllegalArgumentException("category key must not be null");
			}
			if (java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim(key)))
			{
				throw new java.lang.IllegalArgumentException("category key must not be empty after trim");
			}
			this.key = key;
			this.sortId = 10000;
			this.resourceBundleName = "cytanor.permissions.i18n.Translations";
			this.caller = ikvm.@internal.ClassLiteral<PermissionCategory>.Value;
		}

		public static PermissionCategory DEFAULT
		{
			get
			{
				return PermissionCategory.defaultCategory;
			}
		}

		private string key;

		private int sortId;

		private string resourceBundleName;

		private object caller;
	}
}
