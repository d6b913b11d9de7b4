/*
 * Collects user and group permission entries in two java.util.HashSet collections that the
 * constructor creates, so both start empty and non-null. The add methods reach the sets through
 * the virtual getters, so a subclass that overrides getUsers or getGroups changes where added
 * entries go. The getters return the live sets rather than copies, so callers who change them
 * change this object. The object-typed add overloads cast and forward to the typed versions.
 */
namespace cytanor.permissions.url
{
	[global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
	[global::cytanor.annotations.JsonData(new object[] {
		(byte)64,
		"Lcom/solrivik/annotations/JsonData;"})]
	public class PermissionsJsonObject : global::java.lang.Object
	{
		// Holds UsersJsonObject entries; as a HashSet it keeps entries equal by equals/hashCode
		// only once and accepts a single null.
		[global::IKVM.Attributes.SignatureAttribute("Ljava/util/Set<Lcom/solrivik/permissions/url/UsersJsonObject;>;")]
		private global::java.util.Set users;

		[global::IKVM.Attributes.SignatureAttribute("Ljava/util/Set<Lcom/solrivik/permissions/url/GroupsJsonObject;>;")]
		private global::java.util.Set groups;

		[global::IKVM.Attributes.SignatureAttribute("()Ljava/util/Set<Lcom/solrivik/permissions/url/GroupsJsonObject;>;")]
		[global::IKVM.Attributes.LineNumberTableAttribute(49)]
		public virtual global::java.util.Set getGroups()
		{
			return groups;
		}

		[global::IKVM.Attributes.SignatureAttribute("()Ljava/util/Set<Lcom/solrivik/permissions/url/UsersJsonObject;>;")]
		[global::IKVM.Attributes.LineNumberTableAttribute(41)]
		public virtual global::java.util.Set getUsers()
		{
			return users;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 139, 162,
	137, 108 })]
		public PermissionsJsonObject() : base()
		{
			// Both sets are created here and never reassigned in this class, so getUsers and
			// getGroups return non-null sets.
			users = new global::java.util.HashSet();
			groups = new global::java.util.HashSet();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 136, 98,
	110 })]
		public virtual void addUsers(global::cytanor.permissions.url.UsersJsonObject userJson)
		{
			// Adding an entry equal to one already present leaves the set unchanged.
			getUsers().add(userJson);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 134, 98,
	110 })]
		public virtual void addGroups(global::cytanor.permissions.url.GroupsJsonObject groupJson)
		{
			getGroups().add(groupJson);
		}

		// The cast throws InvalidCastException when the argument is not a UsersJsonObject; a null
		// passes the cast and is added.
		[global::IKVM.Attributes.HideFromJavaAttribute]
		[global::IKVM.Attributes.NameSigAttribute("addUsers", "(Lcytanor.permissions.url.UsersJsonObject;)V")]
		public void addUsers(object userJson) => this.addUsers((global::cytanor.permissions.url.UsersJsonObject)userJson);

		// Same as the users overload: a non-GroupsJsonObject argument throws on the cast, and null
		// is added as is.
		[global::IKVM.Attributes.HideFromJavaAttribute]
		[global::IKVM.Attributes.NameSigAttribute("addGroups", "(Lcytanor.permissions.url.GroupsJsonObject;)V")]
		public void addGroups(object groupJson) => this.addGroups((global::cytanor.permissions.url.GroupsJsonObject)groupJson);
	}
}
