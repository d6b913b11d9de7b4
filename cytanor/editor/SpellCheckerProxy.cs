/*
 * Adds optional spell checking to the editor by reaching a spell-checker class only through
 * reflection, so the editor still runs when that class is absent. The static constructor starts a
 * background loader thread that looks the class up by name, finds an English dictionary file,
 * creates a listener and registers the dictionary, and the constructor waits up to two seconds for
 * it. The public static methods forward to State.call by method name and return null or false when
 * the class was not found or the call fails. Activation callbacks that arrive before a locale is
 * known are kept as weak references and updated on the Swing event thread once
 * notifyDictionaryLoaded runs.
 */
using cytanor.html.utils;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.lang.reflect;
using java.net;
using java.util;
using javax.swing;
using javax.swing.text;

namespace cytanor.editor
{
	public class SpellCheckerProxy : Object
	{
		public static void registerDictionaries(URL baseURL, string availableLocales, string activeLocale)
		{
			// Does nothing when the loader did not find the spell-checker class, because call
			// returns null without invoking anything.
			SpellCheckerProxy.state.call("registerDictionaries", new object[]
			{
				baseURL,
				availableLocales,
				activeLocale
			});
		}

		public static void enableShortKey(JTextComponent editor, bool enable)
		{
			// The Boolean object lets call look up the method with a primitive boolean parameter.
			int num = enable ? 1 : 0;
			SpellCheckerProxy.state.call("enableShortKey", new object[]
			{
				editor,
				Boolean.valueOf(num != 0)
			});
		}

		public static JMenu createLanguagesMenu()
		{
			// A null result from an unavailable checker, or any non-JMenu result, becomes null.
			object obj = SpellCheckerProxy.state.call("createLanguagesMenu", new object[0]);
			bool flag = obj is JMenu;
			JMenu result;
			if (flag)
			{
				result = (JMenu)obj;
			}
			else
			{
				result = null;
			}
			return result;
		}

		public static bool isDictionaryLoaded()
		{
			object obj = SpellCheckerProxy.state.call("isDictionaryLoaded", new object[0]);
			bool flag = obj is Boolean;
			// A null or non-Boolean result reads as false.
			return flag && ((Boolean)obj).booleanValue();
		}

		public static JMenu createCheckerMenu()
		{
			object obj = SpellCheckerProxy.state.call("createCheckerMenu", new object[0]);
			bool flag = obj is JMenu;
			JMenu result;
			if (flag)
			{
				result = (JMenu)obj;
			}
			else
			{
				result = null;
			}
			return result;
		}

		public static string getApplicationName()
		{
			object obj = SpellCheckerProxy.state.call("getApplicationName", new object[0]);
			bool flag = obj is string;
			string result;
			if (flag)
			{
				result = (string)obj;
			}
			else
			{
				result = null;
			}
			return result;
		}

		internal static void notifyDictionaryLoaded()
		{
			// initListener makes this a one-shot step: clearing it means only the first
			// notification schedules the task.
			bool flag = SpellCheckerProxy.state.initListener == null;
			if (!flag)
			{
				SpellCheckerProxy.state.initListener = null;
				// Queued on the Swing event thread, so the callbacks' setActive calls happen
				// there.
				SwingUtilities.invokeLater(new SpellCheckerProxy.DictionaryLoadedTask());
			}
		}

		public static Locale getCurrentLocale()
		{
			object obj = SpellCheckerProxy.state.call("getCurrentLocale", new object[0]);
			bool flag = obj is Locale;
			Locale result;
			if (flag)
			{
				result = (Locale)obj;
			}
			else
			{
				result = null;
			}
			return result;
		}

		public static void enableAutoSpell(JTextComponent text, bool autoCheck)
		{
			int num = autoCheck ? 1 : 0;
			SpellCheckerProxy.state.call("enableAutoSpell", new object[]
			{
				text,
				Boolean.valueOf(num != 0)
			});
		}

		public static bool isSpellCheckerAvailable()
		{
			// spellCheckerClass is set as soon as the class lookup succeeds, so this can be true
			// even if the dictionary step later failed.
			return SpellCheckerProxy.state.spellCheckerClass != null;
		}

		public static void activate(SpellCheckerProxy.ActivationCallback callback)
		{
			bool flag = SpellCheckerProxy.isSpellCheckerAvailable();
			if (flag)
			{
				ArrayList arrayList;
				// Locks the same list DictionaryLoadedTask locks, so a callback cannot be added
				// while the task is walking the list.
				global::System.Threading.Monitor.Enter(arrayList = SpellCheckerProxy.state.pendingActivations);
				try
				{
					// A non-null current locale is taken to mean a dictionary is already active.
					bool flag2 = SpellCheckerProxy.getCurrentLocale() != null;
					if (flag2)
					{
						callback.setActive(true);
					}
					else
					{
						// The weak reference keeps the pending list from holding the callback
						// alive. The callback is reported inactive now and updated when the
						// dictionary loads.
						SpellCheckerProxy.state.pendingActivations.add(new global::java.lang.@ref.WeakReference(callback));
						callback.setActive(false);
					}
				}
				finally
				{
					global::System.Threading.Monitor.Exit(arrayList);
				}
			}
			else
			{
				callback.setActive(false);
			}
		}

		static SpellCheckerProxy()
		{
			// State exists before the thread starts, so the loader writes into the same object
			// that every proxy method reads.
			SpellCheckerProxy.state = new SpellCheckerProxy.State();
			Thread thread = new Thread(new SpellCheckerProxy.Loader(SpellCheckerProxy.state));
			thread.setName("SpellChecker loader");
			thread.start();
			try
			{
				State lockedState;
				global::System.Threading.Monitor.Enter(lockedState = SpellCheckerProxy.state);
				try
				{
					// Waits at most 2000 ms for the loader's notifyAll. If the loader is slower,
					// initialisation finishes anyway and later calls see whatever the loader has
					// set by then.
					Object.instancehelper_wait(SpellCheckerProxy.state, 2000L);
				}
				finally
				{
					global::System.Threading.Monitor.Exit(lockedState);
				}
			}
			catch (InterruptedException)
			{
			}
		}

		private static State state;

		public interface ActivationCallback
		{
			void setActive(bool b);
		}

		internal sealed class DictionaryLoadedTask : Object, Runnable
		{
			internal DictionaryLoadedTask()
			{
			}

			public void run()
			{
				// Read once, so every pending callback gets the same value. Entries whose callback
				// has been collected are skipped.
				bool flag = SpellCheckerProxy.isDictionaryLoaded();
				ArrayList arrayList;
				global::System.Threading.Monitor.Enter(arrayList = SpellCheckerProxy.state.pendingActivations);
				try
				{
					Iterator iterator = SpellCheckerProxy.state.pendingActivations.iterator();
					while (iterator.hasNext())
					{
						global::java.lang.@ref.WeakReference weakReference = (global::java.lang.@ref.WeakReference)iterator.next();
						SpellCheckerProxy.ActivationCallback activationCallback = (SpellCheckerProxy.ActivationCallback)weakReference.get();
						bool flag2 = activationCallback != null;
						if (flag2)
						{
							activationCallback.setActive(flag);
						}
					}
				}
				finally
				{
					global::System.Threading.Monitor.Exit(arrayList);
				}
			}
		}

		internal class State : Object
		{
			internal State()
			{
				initListener = null;
				pendingActivations = new ArrayList();
			}

			/// <summary>
			/// Resolves a public static method on the spell-checker class and invokes it with a
			/// null target. Returns null when the class is missing or any mapped exception occurs;
			/// those exceptions are logged.
			/// </summary>
			internal object call(string name, params object[] @params)
			{
				bool flag = this.spellCheckerClass != null;
				if (flag)
				{
					object obj = null;
					try
					{
						bool flag2 = @params != null && @params.Length > 0;
						if (flag2)
						{
							Class[] array = new Class[@params.Length];
							for (int i = 0; i < @params.Length; i++)
							{
								// Parameter types come from runtime classes. For example,
								// enableAutoSpell(aJTextPane, Boolean.TRUE) looks up
								// (JTextComponent, boolean), because every JTextComponent subclass
								// is widened and Boolean becomes the primitive type.
								array[i] = Object.instancehelper_getClass(@params[i]);
								bool flag3 = array[i] == ClassLiteral<Boolean>.Value;
								if (flag3)
								{
									array[i] = Boolean.TYPE;
								}
								bool flag4 = @params[i] is JTextComponent;
								if (flag4)
								{
									array[i] = ClassLiteral<JTextComponent>.Value;
								}
							}
							Method method = this.spellCheckerClass.getMethod(name, array, State.getCallerId());
							obj = method.invoke(null, @params, State.getCallerId());
						}
						else
						{
							Method method2 = this.spellCheckerClass.getMethod(name, new Class[0], State.getCallerId());
							obj = method2.invoke(null, new object[0], State.getCallerId());
						}
						return obj;
					}
					catch (NoSuchMethodException)
					{
						// If the exact signature is missing, the first public method with a
						// matching name is invoked, whatever its parameter types.
						bool flag5 = @params != null && @params.Length > 0;
						if (flag5)
						{
							try
							{
								Method[] methods = this.spellCheckerClass.getMethods(State.getCallerId());
								Method[] array2 = methods;
								int j = 0;
								int num = array2.Length;
								while (j < num)
								{
									Method method3 = array2[j];
									bool flag6 = method3.getName().Equals(name);
									if (flag6)
									{
										obj = method3.invoke(null, @params, State.getCallerId());
										return obj;
									}
									j++;
								}
							}
							catch (global::System.Exception ex)
							{
								Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
								if (mapped == null)
								{
									// Exceptions that cannot be mapped are rethrown rather than
									// logged.
									throw;
								}
								Logger.error(mapped);
							}
						}
					}
					catch (global::System.Exception ex2)
					{
						Exception mapped2 = ByteCodeHelper.MapException<Exception>(ex2, ByteCodeHelper.MapFlags.None);
						if (mapped2 == null)
						{
							throw;
						}
						Logger.error(mapped2);
					}
				}
				return null;
			}

			internal static CallerID getCallerId()
			{
				// Created lazily on first use and then reused for every reflective call from
				// State.
				if (State.callerId == null)
				{
					State.callerId = new State.StateCallerId();
				}
				return State.callerId;
			}

			internal Class spellCheckerClass;

			/// <summary>
			/// Holds the listener the loader created until notifyDictionaryLoaded clears it. It
			/// also serves as the one-shot flag.
			/// </summary>
			internal object initListener;

			/// <summary>
			/// Holds WeakReferences to ActivationCallback objects. It is guarded by its own
			/// monitor.
			/// </summary>
			internal ArrayList pendingActivations;

			private static CallerID callerId;

			internal sealed class StateCallerId : CallerID
			{
				internal StateCallerId()
				{
				}
			}
		}

		internal class Loader : Object, Runnable
		{
			public Loader(SpellCheckerProxy.State state)
			{
				this.loaderState = state;
			}

			public virtual void run()
			{
				URL uRL = null;
				try
				{
					// Looked up first. If the lookup fails, spellCheckerClass stays null and every
					// proxy method becomes a no-op.
					this.loaderState.spellCheckerClass = Class.forName("cytanor.jortho.SpellChecker", SpellCheckerProxy.Loader.getCallerId());
					try
					{
						// Opening and closing the stream only checks that the file can be read
						// from the working directory.
						uRL = new URL("file:dictionary_en.ortho");
						InputStream stream = uRL.openStream();
						stream.close();
					}
					catch (IOException)
					{
						// Falls back to the same file name relative to the location the
						// spell-checker class was loaded from.
						URL uRL2 = this.loaderState.spellCheckerClass.getProtectionDomain().getCodeSource().getLocation();
						uRL = new URL(uRL2, "dictionary_en.ortho");
						InputStream stream2 = uRL.openStream();
						stream2.close();
					}
					// The listener is created by name and passed through call. Errors inside call
					// are logged, not thrown, so loading continues.
					this.loaderState.initListener = Class.forName("cytanor.editor.DictionaryListener", SpellCheckerProxy.Loader.getCallerId()).newInstance(SpellCheckerProxy.Loader.getCallerId());
					this.loaderState.call("addLanguageChangeLister", new object[]
					{
						this.loaderState.initListener
					});
					// Registers English as both the only available locale and the active one.
					this.loaderState.call("registerDictionaries", new object[]
					{
						uRL,
						"en",
						"en"
					});
				}
				catch (global::System.Exception ex)
				{
					Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}
					bool flag = Logger.doesLog(3);
					if (flag)
					{
						Logger.info("Optional JOrtho spell checker not found, spell checking is disabled.");
						bool flag2 = uRL != null;
						if (flag2)
						{
							Logger.info("Dictionairy reference is: " + uRL);
						}
					}
				}
				State loaderState2;
				global::System.Threading.Monitor.Enter(loaderState2 = this.loaderState);
				try
				{
					// Runs after both success and failure, so the static constructor's wait can
					// return before its timeout.
					Object.instancehelper_notifyAll(this.loaderState);
				}
				finally
				{
					global::System.Threading.Monitor.Exit(loaderState2);
				}
			}

			internal static CallerID getCallerId()
			{
				if (Loader.callerId == null)
				{
					Loader.callerId = new Loader.LoaderCallerId();
				}
				return Loader.callerId;
			}

			private SpellCheckerProxy.State loaderState;

			private static CallerID callerId;

			internal sealed class LoaderCallerId : CallerID
			{
				internal LoaderCallerId()
				{
				}
			}
		}
	}
}
