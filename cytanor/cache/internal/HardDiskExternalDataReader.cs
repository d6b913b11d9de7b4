/*
 * A small reader that passes reads of stored entries to its owning writer. When it is finalized,
 * it shuts that writer down and removes it from ShutdownManager.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.cache.shutdown;
using IKVM.Attributes;

namespace cytanor.cache.@internal {
	[Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Ljava/lang/Object;")]
	[SourceFile("SourceFile")]
	internal class HardDiskExternalDataReader : java.lang.Object {
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Lcom/solrivik/cache/internal/e<TK;TV;>;")]
		private HardDiskExternalDataWriter owner;

		[LineNumberTable(new byte[] { 159, 137, 162, 105, 104 })]
		[Signature("(Lcom/solrivik/cache/internal/e<TK;TV;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal HardDiskExternalDataReader(HardDiskExternalDataWriter i) {
			owner = i;
			GC.KeepAlive(this);
		}

		[LineNumberTable(35)]
		[Signature("(Lcom/solrivik/cache/internal/ExternalDataMapEntry<TK;TV;>;J)TV;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual object read(ExternalDataMapEntry edme, long l) {
			// Passes the entry and the long argument through unchanged.
			return owner.read(edme, l);
		}

		[LineNumberTable(new byte[] { 159, 132, 162, 108, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void finalize() {
			// The writer's own shutdown runs first, and only then is it removed from
			// ShutdownManager.
			owner.onShutdown();
			ShutdownManager.remove(owner);
		}
	}
}
