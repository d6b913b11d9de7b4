/*
 * Keeps the line-element states that a report renderer tracks across sections, and defines a
 * warning raised when prompt values are needed. ElementCollection holds LineElementState objects
 * in one list: states are added once per element, copied to and from the parallel arrays of a
 * LineRenderState, and dropped at section ends through a single filtering iterator that steps over
 * states whose element ends in a given section. Any removal through that iterator also clears the
 * element's suppress flag. PromptRequestWarning carries an array of prompts, logs their values
 * when built, and lists the used prompts that still have no value.
 */
namespace cytanor.report {

    using java = global::java;

    using System;

    using Serializable = System.SerializableAttribute;

    public class ElementCollection : java.lang.Object {

        private readonly global::java.util.ArrayList elements;

        /// <summary>
        /// One iterator instance serves both IterateSection and IterateAll, so starting a new
        /// iteration resets any iteration already in progress.
        /// </summary>
        private readonly SectionIterator iterator;

        public ElementCollection()
            : base() {
            elements = new global::java.util.ArrayList();
            iterator = new SectionIterator(this);
        }

        /// <summary>
        /// A fresh state is built only to search with, since indexOf matches through
        /// LineElementState equality; if an equal state is already stored, the stored one is
        /// returned and the new one is discarded, so each match yields the same object on later
        /// calls.
        /// </summary>
        public virtual global::cytanor.report.renderer.@base.LineElementState GetOrAddElement(AbstractLineElement ale) {
            var state = new global::cytanor.report.renderer.@base.LineElementState(ale);
            var index = elements.indexOf(state);
            if (index < 0) {
                elements.add(state);
                return state;
            }

            return (global::cytanor.report.renderer.@base.LineElementState)elements.get(index);
        }

        public virtual void ExportState(global::cytanor.report.renderer.@base.LineRenderState renderState) {
            int count = elements.size();
            renderState.ColumnCount = count;
            // Only LineElements is checked for size, and all four arrays are replaced together
            // with ten spare slots; for example 25 states against arrays of length 20 give new
            // arrays of length 35. The old contents are not copied, but slots 0 to count-1 are all
            // written below.
            if (count > renderState.LineElements.Length) {
                var capacity = count + 10;
                renderState.LineElements = new AbstractLineElement[capacity];
                renderState.LineOffsetsX = new int[capacity];
                renderState.LineOffsetsY = new int[capacity];
                renderState.LineStyles = new global::cytanor.report.renderer.doc.controller.StartBox[capacity];
            }

            // Copies each state into the same index of the four arrays: start index into
            // LineOffsetsX, end index into LineOffsetsY, controller into LineStyles. ImportState
            // reads them back in that layout.
            var i = 0;
            while (true) {
                if (i >= count) {
                    break;
                }

                var state = (global::cytanor.report.renderer.@base.LineElementState)elements.get(i);
                renderState.LineElements[i] = state.GetLineElement();
                renderState.LineOffsetsX[i] = state.GetStartIndex();
                renderState.LineOffsetsY[i] = state.GetEndIndex();
                renderState.LineStyles[i] = state.GetController();
                i++;
            }
        }

        /// <summary>
        /// Runs over the states whose element ends in the renderer's section. A state is kept if it
        /// continues past the section, extends to the next section, or the section is suppressed
        /// and its element extends to the bottom of the section; every other state is removed. Kept
        /// states that extend to the next section get a start index of -1.
        /// </summary>
        public virtual void PruneForSection(global::cytanor.report.renderer.@base.SectionRenderer renderer) {
            var section = renderer.GetSection();
            var suppressed = renderer.IsSuppressed();
            var states = IterateSection(section);

            while (states.hasNext()) {
                var state = (global::cytanor.report.renderer.@base.LineElementState)states.next();
                var element = state.GetLineElement();
                if (!state.GetContinuesPastSection() && !state.GetExtendsToNextSection() && (!suppressed || !element.isExtendToBottomOfSectionWhenPrinting())) {
                    states.remove();
                } else {
                    if (state.GetExtendsToNextSection()) {
                        state.SetStartIndex(-1);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from the first ColumnCount entries of the arrays that ExportState
        /// fills. Only element, start, end and controller are restored.
        /// </summary>
        public virtual void ImportState(global::cytanor.report.renderer.@base.LineRenderState renderState) {
            elements.clear();
            var count = renderState.ColumnCount;
            var i = 0;

            while (true) {
                if (i >= count) {
                    break;
                }

                var state = new global::cytanor.report.renderer.@base.LineElementState(renderState.LineElements[i]);
                state.SetStartIndex(renderState.LineOffsetsX[i]);
                state.SetEndIndex(renderState.LineOffsetsY[i]);
                state.SetController(renderState.LineStyles[i]);
                elements.add(state);
                i++;
            }
        }

        /// <summary>
        /// Unlike PruneForSection, this removes every state of the section whose element extends to
        /// the bottom, whatever its other flags.
        /// </summary>
        public virtual void RemoveExtendToBottom(global::cytanor.report.renderer.@base.SectionRenderer renderer) {
            var section = renderer.GetSection();
            var states = IterateSection(section);

            while (states.hasNext()) {
                var state = (global::cytanor.report.renderer.@base.LineElementState)states.next();
                var element = state.GetLineElement();
                if (element.isExtendToBottomOfSectionWhenPrinting()) {
                    states.remove();
                }
            }
        }

        public virtual global::java.util.Iterator IterateSection(global::cytanor.report.Section s) {
            iterator.Reset(s);
            return iterator;
        }

        public virtual global::java.util.Iterator IterateAll() {
            iterator.Reset(null);
            return iterator;
        }

        public virtual int Size() {
            return elements.size();
        }

        public virtual global::cytanor.report.renderer.@base.LineElementState GetAt(int i) {
            return (global::cytanor.report.renderer.@base.LineElementState)elements.get(i);
        }

        /// <summary>
        /// Walks the owner's list by index. With a null section every state matches; otherwise only
        /// states whose element's end section is the given section, compared with ==.
        /// </summary>
        internal class SectionIterator : java.lang.Object, global::java.util.Iterator {
            private int index;

            private Section section;

            private global::cytanor.report.renderer.@base.LineElementState pending;

            private readonly ElementCollection owner;

            internal SectionIterator(ElementCollection owner) {
                this.owner = owner;
            }

            internal void Reset(global::cytanor.report.Section s) {
                section = s;
                index = 0;
                pending = null;
            }

            /// <summary>
            /// Looking ahead stores the next match in pending, so repeated calls without next do
            /// not skip states.
            /// </summary>
            public virtual bool hasNext() {
                if (pending != null) {
                    return true;
                }

                Advance();
                return pending != null;
            }

            /// <summary>
            /// For states A, B, C ending in S1, S2, S1 and section S1: the first call stops with
            /// index 1 and pending A; after A is taken, the next call skips B and stops with index
            /// 3 and pending C.
            /// </summary>
            private void Advance() {
                while (true) {
                    if (index >= owner.elements.size()) {
                        break;
                    }

                    var state = (global::cytanor.report.renderer.@base.LineElementState)owner.elements.get(index++);
                    if (section == null || section == state.GetLineElement().getEndSection()) {
                        pending = state;
                        break;
                    }
                }
            }

            public virtual global::cytanor.report.renderer.@base.LineElementState NextElement() {
                if (!hasNext()) {
                    throw new global::java.util.NoSuchElementException();
                }

                var state = pending;
                pending = null;
                return state;
            }

            /// <summary>
            /// Removes the list entry just before index, which is the state last returned only when
            /// no hasNext call has run since next; a later hasNext may already have moved index
            /// past the following match.
            /// </summary>
            public virtual void remove() {
                index = index - 1;
                var state = (global::cytanor.report.renderer.@base.LineElementState)owner.elements.remove(index);
                var element = state.GetLineElement();
                element.SetSuppressFlag(false);
            }

            /// <summary>
            /// Returns the cached match and clears pending, throwing NoSuchElementException once no
            /// state is left.
            /// </summary>
            public virtual object next() {
                return NextElement();
            }

            public virtual void forEachRemaining(global::java.util.function.Consumer action) {
                while (hasNext()) {
                    action.accept(next());
                }
            }
        }
    }

    /// <summary>
    /// Report exception whose message comes from the error code with the given text, and which
    /// keeps the prompts that caused it.
    /// </summary>
    [@Serializable]
    public class PromptRequestWarning : ReportException, java.io.Serializable.__Interface {

        private readonly global::cytanor.report.prompt.Prompt[] prompts;

        public virtual global::cytanor.report.prompt.Prompt[] getPrompts() {
            return prompts;
        }

        internal PromptRequestWarning(string msg, int messageId, global::cytanor.report.prompt.Prompt[] prompts)
            : base(global::cytanor.report.i18n.ReportErrorCode.fle.getMsg(new object[] { msg }), messageId) {
            this.prompts = prompts;
            // Builds a query string from every prompt value and logs it; two prompts with values x
            // and y give "&prompt0=x&prompt1=y".
            var query = "";
            var i = 0;

            while (true) {
                if (i >= prompts.Length) {
                    break;
                }

                query = new java.lang.StringBuilder().append(query).append("&prompt").append(i).append("=").append(prompts[i].getValue()).toString();
                i++;
            }

            BaseUtils.info(query);
        }

        public override string toString() {
            return new java.lang.StringBuilder().append("Prompt Request Message: [").append(getErrorCode()).append("] ").append(getMessage()).toString();
        }

        /// <summary>
        /// Both overloads print one line of class name and toString output instead of a stack
        /// trace.
        /// </summary>
        public override void printStackTrace(global::java.io.PrintWriter s) {
            s.println(new java.lang.StringBuilder().append(java.lang.Object.instancehelper_getClass(this)).append(":").append(toString()).toString());
        }

        public override void printStackTrace(global::java.io.PrintStream s) {
            s.println(new java.lang.StringBuilder().append(java.lang.Object.instancehelper_getClass(this)).append(":").append(toString()).toString());
        }

        /// <summary>
        /// Collects names of prompts that are used and whose value is null; prompts a (null), b
        /// ("x"), c (not used, null), d (null) give "a, d", and no match gives an empty string.
        /// </summary>
        public virtual string getMissingPrompts() {
            var names = new java.lang.StringBuilder();
            var i = 0;

            while (true) {
                if (i >= prompts.Length) {
                    break;
                }

                var prompt = prompts[i];
                if (!prompt.isNotUsed() && prompt.getValue() == null) {
                    if (names.length() > 0) {
                        names.append(", ");
                    }

                    names.append(prompt.getName());
                }
                i++;
            }

            return names.toString();
        }

        /// <summary>
        /// Deserialization constructor; prompts are not restored here.
        /// </summary>
        protected PromptRequestWarning(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
            : base(info, context) {
        }
    }
}
