/*
 * Holds the appearance form objects for one appearance key of an annotation and writes them as a
 * single entry. AddState appends objects and WriteBody emits them in insertion order. With one
 * state the key points straight at that object; with several it points to a subdictionary whose
 * entry names come from the on-state.
 */
using cytanor.report.renderer.pdf.model;
using cytanor.shared.utils;
using java.lang;
using java.util;

namespace cytanor.report.renderer.pdf.interactive
{
	public class AppearanceStates : PdfDictionary
	{
		private string appearanceKey = "N";

		private List states;

		private string onState;

		public AppearanceStates(PdfContext context, string onState, string appearanceKey)
			: base(context, PdfObject.ObjectKind.Direct)
		{
			this.onState = onState;
			this.appearanceKey = appearanceKey;
		}

		public virtual List GetStates()
		{
			return states;
		}

		public virtual string GetOnState()
		{
			return onState;
		}

		public virtual void WriteTo(MemoryStream ms)
		{
			WriteBody(ms);
		}

		public virtual void AddState(FormXObject state)
		{
			if (states == null)
			{
				states = new ArrayList();
			}
			states.add(state);
		}

		protected internal override void WriteBody(MemoryStream ms)
		{
			// With no states added the entry is left out entirely, so a caller may create a key
			// and never fill it.
			if (states == null || states.size() == 0)
			{
				return;
			}
			ms.writeASCII("/" + appearanceKey);
			if (states.size() == 1)
			{
				ms.write(32);
				ms.writeIntAsString(((FormXObject)states.get(0)).GetObjectNumber());
				ms.writeASCII(" 0 R");
			}
			else
			{
				ms.writeASCII("<<");
				for (int index = 0; index < states.size(); index++)
				{
					FormXObject state = (FormXObject)states.get(index);
					ms.write(47);
					// Any state not named On is written as Off, so the order of AddState calls
					// only sets the order of the entries.
					if ("On".Equals(state.GetStateName()))
					{
						ms.writeASCII(NormalizeStateName(onState));
					}
					else
					{
						ms.writeASCII("Off");
					}
					ms.write(32);
					ms.writeIntAsString(state.GetObjectNumber());
					ms.writeASCII(" 0 R");
				}
				ms.writeASCII(">>");
			}
		}

		private string NormalizeStateName(string name)
		{
			// Blank names fall back to Yes; otherwise all whitespace is removed, so "Accept Terms"
			// becomes AcceptTerms and stays a single name token.
			if (name == null || String.instancehelper_trim(name).Length == 0)
			{
				return "Yes";
			}
			StringBuilder builder = new StringBuilder();
			for (int index = 0; index < name.Length; index++)
			{
				char ch = name[index];
				if (!Character.isWhitespace(ch))
				{
					builder.append(ch);
				}
			}
			return builder.toString();
		}
	}
}
