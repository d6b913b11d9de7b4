/*
 * Records where a line element sits during rendering: its start and end indexes, which callers set
 * after construction, a controlling StartBox, and flags worked out once in the constructor. The
 * flags come from comparing the type of the section holding the element with the type of the
 * section where it ends. Equality and hash code depend only on the wrapped element, so two states
 * for the same element are equal and share a hash slot.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Net.Security;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Timers;
using System.Xml.Serialization;
using global::cytanor.report.renderer.doc.controller;

namespace cytanor.report.renderer.@base
{
	public class LineElementState : global::java.lang.Object
	{
		private AbstractLineElement lineElement;

		private int startIndex;

		private int endIndex;

		private bool continuesPastSection;

		private bool extendsToNextSection;

		private bool endsInLaterArea;

		private StartBox controller;

		public LineElementState(AbstractLineElement ale)
			: base()
		{
			lineElement = ale;
			// -1 marks the start as not yet set, while endIndex keeps its default of 0 until
			// SetEndIndex is called.
			startIndex = -1;
			// The element's parent must be a Section, or this cast throws.
			int startType = ((Section)ale.getParent()).getType();
			int endType = ale.getEndSection().getType();
			// Flags are set only when the two types differ. For example, start type 0 with end
			// type 2 falls to the default branch and sets continuesPastSection, while start 0 with
			// end 1 leaves every flag false.
			if (startType != endType)
			{
				switch (startType)
				{
				case 0:
					switch (endType)
					{
					case 4:
						extendsToNextSection = true;
						break;
					case 1:
						break;
					case 3:
						endsInLaterArea = true;
						break;
					default:
						continuesPastSection = true;
						break;
					}
					break;
				case 1:
					switch (endType)
					{
					case 3:
						break;
					case 4:
						extendsToNextSection = true;
						break;
					default:
						continuesPastSection = true;
						break;
					}
					break;
				default:
					if (endType == 4)
					{
						extendsToNextSection = true;
					}
					break;
				}
			}
		}

		public virtual AbstractLineElement GetLineElement()
		{
			return lineElement;
		}

		public virtual int GetStartIndex()
		{
			return startIndex;
		}

		public virtual int GetEndIndex()
		{
			return endIndex;
		}

		public virtual bool GetContinuesPastSection()
		{
			return continuesPastSection;
		}

		public virtual void SetStartIndex(int i)
		{
			startIndex = i;
		}

		public virtual void SetEndIndex(int i)
		{
			endIndex = i;
		}

		public virtual void SetContinuesPastSection(bool b)
		{
			continuesPastSection = b;
		}

		public virtual void SetExtendsToNextSection(bool b)
		{
			extendsToNextSection = b;
		}

		public virtual void SetController(StartBox box)
		{
			controller = box;
		}

		public virtual bool GetExtendsToNextSection()
		{
			return extendsToNextSection;
		}

		public override bool equals(object obj)
		{
			return obj is LineElementState && global::java.lang.Object.instancehelper_equals((object)((LineElementState)obj).GetLineElement(), (object)GetLineElement());
		}

		public override int hashCode()
		{
			return global::java.lang.Object.instancehelper_hashCode(GetLineElement());
		}

		public virtual StartBox GetController()
		{
			return controller;
		}
	}
}
