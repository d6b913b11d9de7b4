/*
 * Writes an ODF number style element whose tag comes from the base name and which carries the
 * style name, language and country. WriteOpen opens the element and writes its attributes, and
 * WriteAttributes only closes it, so they must run in that order. The locale and base name, along
 * with the base class state, decide equality and hashing.
 */
namespace cytanor.report.renderer.od.Spreadsheet
{
    internal abstract class NumberStyle2 : IStyleOwner
    {
        private string baseName;
        private java.util.Locale locale;

        internal NumberStyle2(OdsWriter writer, string baseName, java.util.Locale locale)
        : base(writer, null)
        {
            this.baseName = baseName;
            this.locale = locale;
        }

        /// <summary>
        /// Names are the letter N followed by the index, so index 3 gives N3.
        /// </summary>
        internal override void SetNumberedName(int i)
        {
            this.setName(new java.lang.StringBuilder().append("N").append(i).toString());
        }

        internal override void WriteOpen()
        {
            OdsWriter writer = this.GetWriter();
            // The tag wraps the base name, so a base name of currency gives number:currency-style.
            writer.StartElement(new java.lang.StringBuilder().append("number:").append(this.baseName).append("-style").toString());
            writer.WriteAttribute("style:name", this.getName());
            writer.WriteAttribute("number:language", this.locale.getLanguage());
            writer.WriteAttribute("number:country", this.locale.getCountry());
        }

        internal override void WriteAttributes()
        {
            OdsWriter writer = this.GetWriter();
            // Closes the element opened in WriteOpen without writing any attributes.
            writer.EndElement();
        }

        internal virtual string GetBaseName()
        {
            return this.baseName;
        }

        public override int hashCode()
        {
            int baseHash = base.hashCode();
            // Folds with multiplier 31, first the base hash, then the locale, then the base name,
            // each counting as 0 when null.
            int localeHash = (31 * baseHash) + ((this.locale != null) ? this.locale.hashCode() : 0);
            return (31 * localeHash) + (((object) this.baseName != null) ? java.lang.String.instancehelper_hashCode(this.baseName) : 0);
        }

        public override bool equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (!base.equals(obj))
            {
                return false;
            }

            // Requires the same runtime type, so two different subclasses never compare equal even
            // when their fields match.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            NumberStyle2 other = (NumberStyle2) obj;
            if (this.locale == null)
            {
                if (other.locale != null)
                {
                    return false;
                }
            }
            else if (!this.locale.equals(other.locale))
            {
                return false;
            }

            if (this.baseName == null)
            {
                if (other.baseName != null)
                {
                    return false;
                }
            }
            else if (!java.lang.String.instancehelper_equals(this.baseName, other.baseName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The locale takes part in equals and hashCode, so changing it changes how this style
        /// compares.
        /// </summary>
        internal virtual void setLocale(java.util.Locale locale)
        {
            this.locale = locale;
        }
    }
}
