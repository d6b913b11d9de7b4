/*
 * Plain data types for a configuration model, each tagged JsonData, that describe row and table
 * actions, filter matches, boolean, item-list and table properties, and a tree of property nodes.
 * Several build on LocalizedKey, ConfigProperty or SortID and pass their key, label and value up
 * through the base constructors. Tree nodes create their child list on the first add and sort the
 * whole tree recursively, with nodes that have children ahead of leaves. A row action bundles an
 * action with its enable condition, category, property groups, properties and conditions.
 */
using System.ComponentModel;
using cytanor.annotations;

namespace cytanor.config.structure.model
{
	[JsonData]
	public class ConfigAction : LocalizedKey
	{
		public const string ADD_NEW_ROW = "AddNewRow";

		/// <summary>
		/// The one-argument form uses the literal "AddNewRow" as its key, which is the same text as
		/// ADD_NEW_ROW.
		/// </summary>
		public ConfigAction(string label) : base("AddNewRow", label)
		{
		}

		public ConfigAction(string key, string label) : base(key, label)
		{
		}
	}

	[JsonData]
	public class FilterResult : java.lang.Object
	{
		private string categoryKey;

		private string categoryLabel;

		private string propertyGroupKey;

		private string propertyGroupLabel;

		private string propertyKey;

		private string propertyLabel;

		/// <summary>
		/// Only the category is set here; the property group and property stay null until their
		/// setters are called.
		/// </summary>
		public FilterResult(string categoryKey, string categoryLabel)
		{
			this.categoryKey = categoryKey;
			this.categoryLabel = categoryLabel;
		}

		public virtual void setProperty(string propertyKey, string propertyLabel)
		{
			this.propertyKey = propertyKey;
			this.propertyLabel = propertyLabel;
		}

		public virtual void setPropertyGroup(string propertyGroupKey, string propertyGroupLabel)
		{
			this.propertyGroupKey = propertyGroupKey;
			this.propertyGroupLabel = propertyGroupLabel;
		}

		public FilterResult()
		{
		}

		/// <summary>
		/// All six fields must match, and Objects.equals treats two nulls as equal, so two results
		/// holding only the same category are equal.
		/// </summary>
		public override bool equals(object obj)
		{
			// A null argument fails this type test, so equals(null) returns false.
			if (!(obj is FilterResult))
			{
				return false;
			}
			FilterResult anotherFilterResult = (FilterResult)obj;
			return java.util.Objects.equals(categoryKey, anotherFilterResult.categoryKey) && java.util.Objects.equals(categoryLabel, anotherFilterResult.categoryLabel) && java.util.Objects.equals(propertyGroupKey, anotherFilterResult.propertyGroupKey) && java.util.Objects.equals(propertyGroupLabel, anotherFilterResult.propertyGroupLabel) && java.util.Objects.equals(propertyKey, anotherFilterResult.propertyKey) && java.util.Objects.equals(propertyLabel, anotherFilterResult.propertyLabel);
		}
	}

	[JsonData]
	public class BooleanConfigProperty : ConfigProperty
	{
		private string postText;

		private int level;

		/// <summary>
		/// The type argument is not used and "Boolean" is always sent. preText fills the base label
		/// slot, and label becomes postText. The value is turned into lower-case text: true gives
		/// "True" and then "true", while a null value stays null.
		/// </summary>
		public BooleanConfigProperty(int sortid, string key, string type, string label, string preText, string tooltip, object value) : base(sortid, key, "Boolean", preText, (value != null) ? value.ToString().ToLower() : null, tooltip, null)
		{
			// A null label is stored as an empty string, so getPostText never returns null.
			this.postText = ((label != null) ? label : "");
		}

		public virtual string getPostText()
		{
			return this.postText;
		}

		public virtual int getLevel()
		{
			return this.level;
		}

		public virtual void setLevel(int level)
		{
			this.level = level;
		}
	}

	[JsonData]
	public class ItemListConfigProperty : ConfigProperty
	{
		private ConfigRowAction[] rowActions;

		private string configActionsLabel;

		/// <summary>
		/// Because rowActions is a params array, a call that passes no actions stores an empty
		/// array.
		/// </summary>
		public ItemListConfigProperty(int sortid, string key, string type, string label, string tooltip, object value, string configActionsLabel, params ConfigRowAction[] rowActions) : base(sortid, key, type, label, value, tooltip, null)
		{
			this.configActionsLabel = configActionsLabel;
			this.rowActions = rowActions;
		}

		/// <summary>
		/// This form sends a null label and tooltip to the full constructor.
		/// </summary>
		public ItemListConfigProperty(int sortid, string key, string type, object value, string configActionsLabel, params ConfigRowAction[] rowActions) : this(sortid, key, type, null, null, value, configActionsLabel, rowActions)
		{
		}

		public virtual ConfigRowAction[] getRowActions()
		{
			return this.rowActions;
		}

		public virtual string getConfigActionsLabel()
		{
			return this.configActionsLabel;
		}
	}

	[JsonData]
	public class TreeConfigPropertyNode : LocalizedKey, global::java.lang.Comparable, global::java.lang.Iterable, global::System.Collections.IEnumerable, global::System.IComparable
	{
		public TreeConfigPropertyNode(string key, string label, global::java.util.HashMap details) : base(key, label)
		{
			this.details = details;
		}

		/// <summary>
		/// A leaf keeps nodes as null until its first child is added, and compareTo uses that null
		/// to tell leaves from branches.
		/// </summary>
		public virtual void add(TreeConfigPropertyNode node)
		{
			if (this.nodes == null)
			{
				this.nodes = new global::java.util.ArrayList();
			}
			this.nodes.add(node);
		}

		public virtual global::java.util.HashMap getDetails()
		{
			return this.details;
		}

		/// <summary>
		/// Returns an empty iterator for a leaf, so callers need no null check.
		/// </summary>
		public virtual global::java.util.Iterator iterator()
		{
			if (this.nodes == null)
			{
				return global::java.util.Collections.emptyIterator();
			}
			return this.nodes.iterator();
		}

		/// <summary>
		/// Collections.sort orders the children through compareTo, and the loop then sorts each
		/// child's own children, working down the tree depth-first.
		/// </summary>
		public virtual void sort()
		{
			if (this.nodes != null)
			{
				global::java.util.Collections.sort(this.nodes);
				global::java.util.Iterator iterator = this.nodes.iterator();
				while (iterator.hasNext())
				{
					TreeConfigPropertyNode n = (TreeConfigPropertyNode)iterator.next();
					n.sort();
				}
			}
		}

		/// <summary>
		/// A node with children sorts before a leaf: a branch compared with a leaf gives -1. Two
		/// branches or two leaves are compared by display name, or by key when there is none, using
		/// ordinal order, so "Zeta" sorts before "alpha" because upper-case codes are lower.
		/// </summary>
		public virtual int compareTo(TreeConfigPropertyNode o)
		{
			if (this.nodes == null && o.nodes != null)
			{
				return 1;
			}
			if (this.nodes != null && o.nodes == null)
			{
				return -1;
			}
			string n1 = (this.getDisplayName() != null) ? this.getDisplayName() : this.getKey();
			string n2 = (o.getDisplayName() != null) ? o.getDisplayName() : o.getKey();
			return string.CompareOrdinal(n1, n2);
		}

		private TreeConfigPropertyNode() : base(null, null)
		{
		}

		/// <summary>
		/// Returns the live child list, or null for a leaf.
		/// </summary>
		public virtual global::java.util.List getNodes()
		{
			return this.nodes;
		}

		/// <summary>
		/// Collections.sort and IComparable reach the typed compareTo through this cast, so
		/// comparing with anything other than a node throws an InvalidCastException.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual int compareTo(object anObject)
		{
			return this.compareTo((TreeConfigPropertyNode)anObject);
		}

		public virtual void forEach(global::java.util.function.Consumer action)
		{
			global::java.lang.Iterable.__DefaultMethods.forEach(this, action);
		}

		public virtual global::java.util.Spliterator spliterator()
		{
			return global::java.lang.Iterable.__DefaultMethods.spliterator(this);
		}

		/// <summary>
		/// Lets C# foreach walk the children by wrapping the Java iterator.
		/// </summary>
		global::System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return new global::ikvm.lang.IterableEnumerator(this);
		}

		int global::System.IComparable.CompareTo(object obj)
		{
			return this.compareTo(obj);
		}

		private global::java.util.HashMap details;

		private global::java.util.List nodes;
	}

	[JsonData]
	public class ConfigRowAction : java.lang.Object
	{
		private ConfigAction action;

		private ConfigCondition actionEnableCondition;

		private ConfigCategory category;

		private global::java.util.ArrayList propertyGroups;

		private global::java.util.HashMap properties;

		private global::java.util.ArrayList conditions;

		/// <summary>
		/// Defaults to true, so multiple entries are allowed unless the setter turns it off.
		/// </summary>
		private bool addMultipleEntriesAllowed = true;

		public ConfigRowAction(ConfigAction action, ConfigCondition actionEnableCondition, ConfigCategory category, global::java.util.ArrayList propertyGroups, global::java.util.HashMap properties, global::java.util.ArrayList conditions)
		{
			this.action = action;
			this.actionEnableCondition = actionEnableCondition;
			this.category = category;
			this.propertyGroups = propertyGroups;
			this.properties = properties;
			this.conditions = conditions;
		}

		public virtual ConfigCondition getEnableCondition()
		{
			return this.actionEnableCondition;
		}

		public virtual global::java.util.HashMap getProperties()
		{
			return this.properties;
		}

		public virtual void setAddMultipleEntriesAllowed(bool addMultipleEntriesAllowed)
		{
			// Converting to an int and back gives the same bool that was passed in.
			int addMultipleEntriesAllowed2 = addMultipleEntriesAllowed ? 1 : 0;
			this.addMultipleEntriesAllowed = (addMultipleEntriesAllowed2 != 0);
		}

		public virtual ConfigAction getAction()
		{
			return this.action;
		}

		public virtual global::java.util.ArrayList getPropertyGroups()
		{
			return this.propertyGroups;
		}
	}

	[JsonData]
	public class ConfigGroup : SortID
	{
		public ConfigGroup(int sortid, string key, string label) : base(sortid, key, label)
		{
		}
	}

	[JsonData]
	public class TableConfigProperty : ConfigProperty
	{
		private ConfigProperty[] columns;

		private int[] columnSizes;

		private ConfigAction[] actions;

		private string configActionsLabel;

		/// <summary>
		/// The type gets a "Table" prefix, so "String" becomes "TableString". columns and
		/// columnSizes are stored as given, and their lengths are not checked against each other.
		/// </summary>
		public TableConfigProperty(int sortid, string key, string type, string label, string tooltip, global::java.util.List table, ConfigProperty[] columns, int[] columnSizes, ConfigAction[] actions, string configActionsLabel) : base(sortid, key, "Table" + type, label, table, tooltip, null)
		{
			this.columnSizes = columnSizes;
			this.columns = columns;
			this.actions = actions;
			this.configActionsLabel = configActionsLabel;
		}

		public virtual ConfigProperty[] getColumns()
		{
			return this.columns;
		}

		/// <summary>
		/// This form sends null columnSizes, so getColumnSizes returns null for tables built this
		/// way.
		/// </summary>
		public TableConfigProperty(int sortid, string key, string type, string label, string tooltip, global::java.util.List table, ConfigProperty[] columns, ConfigAction[] actions, string configActionsLabel) : this(sortid, key, type, label, tooltip, table, columns, null, actions, configActionsLabel)
		{
		}

		public virtual ConfigAction[] getActions()
		{
			return this.actions;
		}

		public virtual string getActionsLabel()
		{
			return this.configActionsLabel;
		}

		public virtual int[] getColumnSizes()
		{
			return this.columnSizes;
		}
	}
}
