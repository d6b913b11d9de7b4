/*
 * Describes one driver property: name, group, a type code derived from a type string, a default
 * value, display name, help text and an optional ordered set of value choices. The constructor
 * fixes the name and group and converts the type string through SetType. Display name, help text
 * and choices are filled in afterwards through the internal setters and AddValueChoice. Text
 * getters substitute an empty string for unset values, while the group getters and getValueChoice
 * can return null.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace cytanor.report.config.datasource.widget
{
    [SourceFile("SourceFile")]
    public class DriverProperty : Object
    {
        /// <summary>
        /// Name, group and group display name are assigned only in the constructor and never change
        /// afterwards.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string name;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string group;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string groupDisplayName;

        private string defaultValue;

        /// <summary>
        /// Holds the integer code produced by SetType, never the raw type string.
        /// </summary>
        private int type;

        private string displayName;

        /// <summary>
        /// Maps choice keys to values; stays null until the first AddValueChoice call.
        /// </summary>
        [Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
        private Map valueChoice;

        private string help;

        /// <summary>
        /// Maps a type string to a code by exact, case-sensitive comparison against seven names.
        /// Anything else falls through to code 1, including null or a differently cased name such
        /// as integer. For example Password gives 7 and Text gives 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 129, 162, 110, 109, 110, 109, 110, 109, 110, 106, 110, 106, 110, 106, 110, 139, 136 })]
        internal virtual void SetType(string str)
        {
            if (String.instancehelper_equals("Integer", str))
            {
                type = 2;
            }
            else
            {
                if (String.instancehelper_equals("Boolean", str))
                {
                    type = 3;
                }
                else
                {
                    if (String.instancehelper_equals("File", str))
                    {
                        type = 4;
                    }
                    else
                    {
                        if (String.instancehelper_equals("SearchCatalog", str))
                        {
                            type = 6;
                        }
                        else
                        {
                            if (String.instancehelper_equals("Password", str))
                            {
                                type = 7;
                            }
                            else
                            {
                                if (String.instancehelper_equals("Folder", str))
                                {
                                    type = 8;
                                }
                                else
                                {
                                    if (String.instancehelper_equals("Hidden", str))
                                    {
                                        type = 9;
                                    }
                                    else
                                    {
                                        type = 1;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts the type string at once, so getType returns the matching code right after
        /// construction; display name, help and choices start unset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 132, 98, 105, 104, 104, 104, 137, 105 })]
        internal DriverProperty(string name, string group, string groupDisplayName, string type, string defaultValue)
        {
            this.name = name;
            this.group = group;
            this.groupDisplayName = groupDisplayName;
            this.SetType(type);
            this.defaultValue = defaultValue;
        }

        /// <summary>
        /// Unlike getName, returns the stored group unchanged, so the result may be null.
        /// </summary>
        [LineNumberTable(81)]
        public virtual string getGroup()
        {
            return this.group;
        }

        [LineNumberTable(91)]
        public virtual string getGroupDisplayName()
        {
            return this.groupDisplayName;
        }

        /// <summary>
        /// Returns an empty string instead of null, as do getDisplayName, getHelp and
        /// getDefaultValue.
        /// </summary>
        [LineNumberTable(101)]
        public virtual string getName()
        {
            return this.name != null ? this.name : "";
        }

        [LineNumberTable(new byte[] { 159, 115, 162, 104 })]
        internal virtual void setDisplayName(string displayName)
        {
            this.displayName = displayName;
        }

        [LineNumberTable(121)]
        public virtual string getDisplayName()
        {
            return this.displayName != null ? this.displayName : "";
        }

        [LineNumberTable(new byte[] { 159, 110, 162, 104 })]
        internal virtual void SetHelpText(string help)
        {
            this.help = help;
        }

        [LineNumberTable(140)]
        public virtual string getHelp()
        {
            return this.help == null ? "" : this.help;
        }

        [LineNumberTable(157)]
        public virtual int getType()
        {
            return this.type;
        }

        /// <summary>
        /// Public, unlike the other setters, so callers can replace the default given at
        /// construction; a null value reads back as an empty string.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 101, 130, 104 })]
        public virtual void setDefaultValue(string value)
        {
            this.defaultValue = value;
        }

        [LineNumberTable(176)]
        public virtual string getDefaultValue()
        {
            return this.defaultValue != null ? this.defaultValue : "";
        }

        /// <summary>
        /// Creates the map lazily as a LinkedHashMap so choices keep insertion order; a repeated
        /// key replaces its value but keeps its first position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 96, 162, 105, 172, 111 })]
        internal virtual void AddValueChoice(string str1, string str2)
        {
            if (this.valueChoice == null)
            {
                this.valueChoice = new LinkedHashMap();
            }
            this.valueChoice.put(str1, str2);
        }

        /// <summary>
        /// Returns the stored map itself, so a caller's changes affect this property. Returns null
        /// when no choice was ever added, so check hasValueChoice first.
        /// </summary>
        [Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
        [LineNumberTable(202)]
        public virtual Map getValueChoice()
        {
            return this.valueChoice;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(212)]
        public virtual bool hasValueChoice()
        {
            // True only when at least one choice has been added.
            return ((this.valueChoice != null) && (this.valueChoice.size() > 0)) ? true : false;
        }

        /// <summary>
        /// Reads the raw fields, so an unset display name prints as null, e.g. id null type:1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 87, 162, 105, 127, 25 })]
        public override string toString()
        {
            StringBuffer stringBuffer = new StringBuffer(100);
            stringBuffer.append(this.name).append(" ").append(this.displayName).append(" type:").append(this.type);
            return stringBuffer.toString();
        }
    }
}
