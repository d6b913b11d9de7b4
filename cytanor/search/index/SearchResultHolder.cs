/*
 * Holds search results for an ID type and a container type that subclasses supply, through three
 * container references: an active one, a working one being filled, and a sealed one. The
 * constructor builds one container and uses it as both active and working, and marks the holder as
 * initial. prepareWorkingContainer creates a working container when there is none, and commit
 * promotes it to active. seal commits and then freezes the active container, and it can succeed
 * only once. copy clones the holder but starts the clone with no working container.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.error;

namespace cytanor.search.index
{
	
	[SourceFile("SourceFile")]
	[Signature("<ID:Ljava/lang/Object;CONTAINER:Ljava/lang/Object;>Ljava/lang/Object;Ljava/lang/Cloneable;")]
	public abstract class SearchResultHolder : java.lang.Object, java.lang.Cloneable.__Interface
	{
		[Signature("TCONTAINER;")]
		internal object activeContainer;
		
		[Signature("TCONTAINER;")]
		internal object workingContainer;
		
		[Signature("TCONTAINER;")]
		internal object sealedContainer;
		
		internal int counter;
		
		internal bool flagged;
		
		internal bool initial;
		
		internal int resultLimit;
		
		[Signature("(TID;ZLjava/lang/String;Ljava/lang/String;Lcom/solrivik/search/command/SearchCondition;)Z")]
		public abstract bool add(object obj, bool b, string str1, string str2, cytanor.search.command.SearchCondition sc);
		
		[LineNumberTable(new byte[]
		{
			159, 111, 130, 105, 140, 
			103, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.IllegalStateException"
		})]
		internal virtual void seal()
		{
			// A second call throws IllegalStateException, because the first call set
			// sealedContainer.
			if (this.sealedContainer != null)
			{
				throw new java.lang.IllegalStateException();
			}
			// Committing first makes sure any pending working container is the one that gets
			// sealed.
			this.commit();
			this.sealedContainer = this.activeContainer;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 108, 130, 104
		})]
		internal virtual void setResultLimit(int i)
		{
			this.resultLimit = i;
		}
		
		[Signature("(Lcom/solrivik/search/index/SearchResultHolder<TID;TCONTAINER;>;)V")]
		internal abstract void mergeFrom(SearchResultHolder other);
		
		[LineNumberTable(new byte[]
		{
			159, 126, 161, 67
		})]
		internal virtual int adjustCounter(bool increment)
		{
			// There is no bound in either direction: starting from 0, true gives 1, and false
			// twice after that gives -1.
			if (increment)
			{
				this.counter = this.counter + 1;
			}
			else
			{
				this.counter = this.counter - 1;
			}
			return this.counter;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 118, 97, 67, 104
		})]
		internal virtual void setFlagged(bool b)
		{
			this.flagged = b;
		}
		
		[Signature("()Lcom/solrivik/search/index/SearchResultHolder<TID;TCONTAINER;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 123, 98, 109, 104, 
			120, 98, 103
		})]
		internal virtual SearchResultHolder copy()
		{
			try
			{
				SearchResultHolder searchResultHolder = (SearchResultHolder)this.clone();
				// Clearing this keeps the copy from writing into the original's in-progress
				// container, and prepareWorkingContainer will create a separate one for it.
				searchResultHolder.workingContainer = null;
				return searchResultHolder;
			}
			catch (java.lang.CloneNotSupportedException ex)
			{
				ErrorCode.throwAny(ex);
				return null;
			}
		}
		
		[LineNumberTable(new byte[]
		{
			159, 116, 66, 105, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void prepareWorkingContainer()
		{
			// A container is created only when none exists, so repeated calls keep filling the
			// same in-progress container.
			if (this.workingContainer == null)
			{
				this.workingContainer = this.createContainer();
			}
		}
		
		[LineNumberTable(new byte[]
		{
			159, 114, 130, 105, 109, 
			104, 136
		})]
		internal virtual void commit()
		{
			// With no working container, commit does nothing and leaves initial unchanged.
			if (this.workingContainer != null)
			{
				this.activeContainer = this.workingContainer;
				this.workingContainer = null;
				this.initial = false;
			}
		}
		
		[LineNumberTable(147)]
		public virtual int getResultLimit()
		{
			return this.resultLimit;
		}
		
		[Signature("()TCONTAINER;")]
		internal abstract object createContainer();
		
		[LineNumberTable(new byte[]
		{
			159, 133, 98, 233, 59, 
			236, 70, 109, 109, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SearchResultHolder()
		{
			// The limit defaults to 500000 until setResultLimit changes it.
			this.resultLimit = 500000;
			// createContainer is abstract and is called here, so the subclass override runs before
			// the subclass constructor body has run.
			this.activeContainer = this.createContainer();
			// At the start, active and working are the same container, so the first commit leaves
			// that container active and clears initial.
			this.workingContainer = this.activeContainer;
			this.initial = true;
		}
	}
}
