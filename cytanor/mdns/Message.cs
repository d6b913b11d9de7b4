/*
 * Holds one DNS message as a header id and flags plus lists of questions, answers and authority
 * records. It converts to and from wire bytes through MDNSInputStream and MDNSOutputStream.
 * fromByteArray reads the six header fields and then the sections in order. toByteArray writes the
 * same layout, taking the counts from the list sizes and writing zero for additional records. The
 * getters return the live lists, so callers such as queryService add to them directly.
 */
using System;

namespace cytanor.mdns
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class Message : global::java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Message()
		{
			this.questions = new global::java.util.ArrayList();
			this.answers = new global::java.util.ArrayList();
			this.authoritativeAnswers = new global::java.util.ArrayList();
		}

		/// <summary>
		/// Returns the live list, not a copy; listen copies it into its own list before scanning.
		/// </summary>
		[global::IKVM.Attributes.Signature("()Ljava/util/List<Lcom/solrivik/mdns/record/Record;>;")]
		internal virtual global::java.util.List getAnswers()
		{
			return this.answers;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/ArrayList<Lcom/solrivik/mdns/record/Record;>;)V")]
		public virtual void addAnswers(global::java.util.ArrayList records)
		{
			this.answers.addAll(records);
		}

		[global::IKVM.Attributes.Signature("()Ljava/util/List<Lcom/solrivik/mdns/record/Record;>;")]
		internal virtual global::java.util.List getAuthoritativeAnswers()
		{
			return this.authoritativeAnswers;
		}

		/// <summary>
		/// Parses only the first length bytes of buf. Each section is read by its header count, and
		/// a record for which Record.read returns null is skipped after its bytes are consumed. If
		/// an IOException is thrown partway through, the message is returned with whatever was read
		/// up to that point. For example, a failure in the second of three answers leaves all the
		/// questions and one answer.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::cytanor.mdns.Message fromByteArray(byte[] buf, int length)
		{
			global::cytanor.mdns.Message message = new global::cytanor.mdns.Message();
			global::cytanor.mdns.MDNSInputStream input = new global::cytanor.mdns.MDNSInputStream(buf, 0, length);
			try
			{
				message.id = input.readUnsignedShort();
				message.flags = input.readUnsignedShort();
				int questionCount = input.readUnsignedShort();
				int answerCount = input.readUnsignedShort();
				int authorityCount = input.readUnsignedShort();
				// The additional-records count is read and thrown away, so any records in that
				// section are never parsed.
				input.readUnsignedShort();
				for (int index = 0; index < questionCount; index++)
				{
					message.questions.add(new global::cytanor.mdns.Question(input.readName(), input.readUnsignedShort(), input.readUnsignedShort()));
				}
				for (int index = 0; index < answerCount; index++)
				{
					global::cytanor.mdns.record.Record record = global::cytanor.mdns.record.Record.read(input);
					if (record != null)
					{
						message.answers.add(record);
					}
				}
				for (int index = 0; index < authorityCount; index++)
				{
					global::cytanor.mdns.record.Record record = global::cytanor.mdns.record.Record.read(input);
					if (record != null)
					{
						message.authoritativeAnswers.add(record);
					}
				}
			}
			catch (global::java.io.IOException)
			{
			}
			return message;
		}

		[global::IKVM.Attributes.Signature("()Ljava/util/List<Lcom/solrivik/mdns/Question;>;")]
		public virtual global::java.util.List getQuestions()
		{
			return this.questions;
		}

		public virtual void setFlags(int flags)
		{
			this.flags = flags;
		}

		/// <summary>
		/// Writes the header with counts taken from the current list sizes and an additional count
		/// of 0, then every question, answer and authority record in list order. A new Message has
		/// id 0.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual byte[] toByteArray()
		{
			global::cytanor.mdns.MDNSOutputStream output = new global::cytanor.mdns.MDNSOutputStream();
			output.writeShort(this.id);
			output.writeShort(this.flags);
			output.writeShort(this.questions.size());
			output.writeShort(this.answers.size());
			output.writeShort(this.authoritativeAnswers.size());
			output.writeShort(0);
			global::java.util.Iterator questionIterator = this.questions.iterator();
			while (questionIterator.hasNext())
			{
				global::cytanor.mdns.Question question = (global::cytanor.mdns.Question)questionIterator.next();
				question.writeTo(output);
			}
			global::java.util.Iterator answerIterator = this.answers.iterator();
			while (answerIterator.hasNext())
			{
				global::cytanor.mdns.record.Record record = (global::cytanor.mdns.record.Record)answerIterator.next();
				record.writeTo(output);
			}
			global::java.util.Iterator authorityIterator = this.authoritativeAnswers.iterator();
			while (authorityIterator.hasNext())
			{
				global::cytanor.mdns.record.Record record = (global::cytanor.mdns.record.Record)authorityIterator.next();
				record.writeTo(output);
			}
			return output.toByteArray();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return new global::java.lang.StringBuilder().append("Q:").append(this.questions).append("   A: ")
				.append(this.answers)
				.append("   AA: ")
				.append(this.authoritativeAnswers)
				.toString();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void addQuestion(global::cytanor.mdns.Question question)
		{
			this.questions.add(question);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void addAnswer(global::cytanor.mdns.record.Record record)
		{
			this.answers.add(record);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void addAuthoriativeAnswer(global::cytanor.mdns.record.Record record)
		{
			this.authoritativeAnswers.add(record);
		}

		/// <summary>
		/// Bit 15 of the DNS header flags (0x8000), marking a response.
		/// </summary>
		public const int FLAGS_RESPONSE = 32768;

		/// <summary>
		/// Bit 10 of the DNS header flags (0x0400), the authoritative-answer bit.
		/// </summary>
		public const int FLAGS_AUTHORATIVE = 1024;

		private int id;

		private int flags;

		[global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/solrivik/mdns/Question;>;")]
		private global::java.util.List questions;

		[global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/solrivik/mdns/record/Record;>;")]
		private global::java.util.List answers;

		[global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/solrivik/mdns/record/Record;>;")]
		private global::java.util.List authoritativeAnswers;
	}
}
