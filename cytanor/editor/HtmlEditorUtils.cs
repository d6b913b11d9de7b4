/*
 * Static helpers for the editor. They fetch translated strings from the
 * cytanor.editor.i18n.Resources bundle, load icons from an images folder beside this class into a
 * shared cache, and forward exceptions to the Logger. A missing translation falls back to the key
 * itself, and an image that can't be found or loaded comes back as null.
 */
using System;
namespace cytanor.editor
{
	public class HtmlEditorUtils : global::java.lang.Object
	{
		/// <summary>
		/// Keyed by image name. The static constructor wraps a WeakHashMap in a synchronized map,
		/// so calls from several threads are serialized and an entry may vanish once nothing else
		/// holds its key.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.SignatureAttribute("Ljava/util/Map<Ljava/lang/String;Ljavax/swing/ImageIcon;>;")]
		private static global::java.util.Map IMAGE_CACHE;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 133, 98, 113, 252, 69, 227, 60, 98, 105, 191, 17 })]
		public static string getTranslation(string key)
		{
			// The bundle is looked up again on every call. A missing bundle or key raises
			// MissingResourceException and leaves key untouched, so getTranslation("hyperlink")
			// returns "hyperlink" when no translation exists.
			try
			{
				key = global::java.util.ResourceBundle.getBundle("cytanor.editor.i18n.Resources").getString(key);
			}
			catch (global::java.util.MissingResourceException ex)
			{
				global::java.util.MissingResourceException ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.util.MissingResourceException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping);
				if (ex2 == null)
				{
					throw;
				}
				if (global::cytanor.html.utils.Logger.doesLog(2))
				{
					global::cytanor.html.utils.Logger.warning("No lokalization for: " + key + " = " + key);
				}
			}
			return key;
		}

		/// <summary>
		/// Checks the cache first, then loads "images/" plus the name relative to this class's
		/// package. Only successful loads are cached, so a missing or failing image yields null and
		/// is retried on the next call.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 129, 162, 99, 104, 146, 135, 127, 7, 100, 104, 223, 1, 3, 98, 167 })]
		internal static global::javax.swing.ImageIcon getResourceImage(string name)
		{
			global::javax.swing.ImageIcon imageIcon = null;
			if (global::cytanor.editor.HtmlEditorUtils.IMAGE_CACHE != null)
			{
				imageIcon = (global::javax.swing.ImageIcon)global::cytanor.editor.HtmlEditorUtils.IMAGE_CACHE.get(name);
			}
			if (imageIcon == null)
			{
				try
				{
					global::java.net.URL resource = global::ikvm.runtime.Util.getClassFromTypeHandle(typeof(global::cytanor.editor.HtmlEditorUtils).TypeHandle).getResource("images/" + name);
					if (resource != null)
					{
						imageIcon = new global::javax.swing.ImageIcon(resource);
						global::cytanor.editor.HtmlEditorUtils.IMAGE_CACHE.put(name, imageIcon);
					}
				}
				catch (global::System.Exception ex)
				{
					global::System.Exception ex2 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (ex2 == null)
					{
						throw;
					}
					global::System.Exception ex3 = (ex2);
					global::cytanor.html.utils.Logger.error(ex3);
				}
			}
			return imageIcon;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 122, 66, 105 })]
		internal static void printStackTrace(global::System.Exception ex)
		{
			global::cytanor.html.utils.Logger.error(ex);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(21)]
		public HtmlEditorUtils()
		{
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(26)]
		static HtmlEditorUtils()
		{
			global::cytanor.editor.HtmlEditorUtils.IMAGE_CACHE = global::java.util.Collections.synchronizedMap(new global::java.util.WeakHashMap());
		}
	}
}
