/*
 * Base class for websocket events that require a signed-in user. Its handle method only checks
 * that UserManager reports a current user account ID and throws AccessDeniedException when that ID
 * is null. It does nothing else, so a subclass that overrides handle skips this check unless it
 * calls the base method.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.http.websocket;
using cytanor.id;
using cytanor.permissions;
using cytanor.usersandgroups.api.user;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.http.websocket
{
	
	[Signature("<INPUT:Ljava/lang/Object;>Lcom/solrivik/http/websocket/WebSocketEvent<TINPUT;>;")]
	[SourceFile("SourceFile")]
	public abstract class AuthenticationRequiredWebSocketEvent : WebSocketEvent
	{
		
		[LineNumberTable(15)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AuthenticationRequiredWebSocketEvent()
		{
		}

		
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[Signature("(Lcom/solrivik/http/websocket/WebSocketEventHandler;Lcom/solrivik/http/websocket/WebsocketConnection;TINPUT;)V")]
		[LineNumberTable(new byte[]
		{
			159, 137, 130, 108, 100, 140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void handle(WebSocketEventHandler eventHandler, WebsocketConnection websocketConnection, object payload)
		{
			// Any non-null ID passes; no permission beyond being signed in is checked here.
			GUID currentUserAccountID = UserManager.getInstance().getCurrentUserAccountID();
			if (currentUserAccountID == null)
			{
				throw new AccessDeniedException();
			}
		}
	}
}
