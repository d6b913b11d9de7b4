/*
 * Base for field definitions that belong to user accounts: it fixes the entry kind to user and
 * leaves reading a value and parsing text to subclasses. validate checks a value against the field
 * the user manager holds under this definition's field key. It rewraps any failure as a message
 * naming the field. save only records the value under that key in the update data.
 */
using System.Runtime.CompilerServices;
using cytanor.http;
using cytanor.usersandgroups.api.ui;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace cytanor.usersandgroups.api.ui.fields.user
{
	[SourceFile("SourceFile")]
	[Signature("<T:Ljava/lang/Object;>Lcom/solrivik/usersandgroups/api/ui/fields/FieldDefinition;")]
	public abstract class UserFieldDefinition : FieldDefinition
	{
		public abstract cytanor.usersandgroups.api.ui.fields.values.FieldValue getFieldValue(cytanor.usersandgroups.api.user.UserAccount ua);

		[Signature("(Ljava/lang/String;)TT;")]
		public abstract object convertFromString(string str);

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			136,
			98,
			115
		})]
		public UserFieldDefinition(string groupKey, string fieldKey, string displayType, int prio) : base(groupKey, Type.user, fieldKey, displayType, prio)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.http.ClientMessageException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			130,
			66,
			114,
			132,
			186,
			3,
			98,
			191,
			23
		})]
		public virtual void validate(object value)
		{
			// If the user manager has no field for this key, nothing is checked and any value is
			// accepted.
			UserField field = cytanor.usersandgroups.api.user.UserManager.getRecoveryEnabledInstance().getField(getFieldKey());
			if (field != null)
			{
				try
				{
					field.validate(value);
				}
				catch (System.Exception ex)
				{
					// Any exception from the field's check becomes a ClientMessageException whose
					// text is the label, a colon and the original message; for example, label
					// Phone and message too long give "Phone: too long". The original exception is
					// not attached as a cause.
					System.Exception cause = IKVM.Runtime.ByteCodeHelper.MapException<System.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					string message = new StringBuilder().append(getLabel()).append(": ").append(Throwable.instancehelper_getMessage(cause)).toString();
					Throwable.__suppressFillInStackTrace__();
					throw new ClientMessageException(message);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			126,
			98,
			112
		})]
		public virtual void save(cytanor.usersandgroups.api.user.UserAccount userAccount, UserUpdateData userUpdateData, object value)
		{
			// Nothing is written to the account here; the value is only recorded in userUpdateData
			// under the field key, and userAccount is not used.
			userUpdateData.addUserData(getFieldKey(), value);
		}

		/// <summary>
		/// By default the field is offered for every account, including a null one.
		/// </summary>
		[LineNumberTable(74)]
		public virtual bool isAvailable(cytanor.usersandgroups.api.user.UserAccount userAccount)
		{
			return true;
		}
	}
}
