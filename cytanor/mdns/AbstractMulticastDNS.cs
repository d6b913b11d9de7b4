/*
 * Runs a multicast DNS responder and browser that keeps one non-blocking UDP channel per usable
 * interface address, all registered with one selector. The constructor opens and joins these
 * channels, then starts a daemon thread that runs listen until close sets the closed flag.
 * publishService stores record lists in publishedRecords, and listen sends them back when a
 * question's name matches. queryService registers a listener and multicasts a query; listen
 * records incoming PTR records in serviceTypes so that later SRV and TXT records reach the
 * listeners for that type. serviceListeners is guarded by locking the map itself, and errors go to
 * the subclass through logError.
 */
using System;

namespace cytanor.mdns
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Implements(new string[] { "java.lang.AutoCloseable" })]
	public abstract class AbstractMulticastDNS : global::java.lang.Object, global::java.lang.AutoCloseable
	{
		// Loops until closed. On each wake-up it reads one datagram from each ready channel into
		// the shared buffer and gathers the published records for every question. It passes SRV
		// and TXT records from the answer and authority sections to listeners, and multicasts one
		// response per datagram if anything matched. Any exception ends the loop and the thread.
		// It is logged only while not closed, because closing the selector is what makes select or
		// selectedKeys throw during shutdown.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void listen()
		{
			try
			{
				// DatagramChannel.receive drops whatever does not fit, so a datagram longer than
				// 2048 bytes reaches fromByteArray cut to its first 2048 bytes.
				byte[] buffer = new byte[2048];
				global::java.nio.ByteBuffer byteBuffer = global::java.nio.ByteBuffer.wrap(buffer);
				// The list is reused for every datagram and cleared after each response, so it
				// only ever holds matches for the packet being handled.
				global::java.util.ArrayList answers = new global::java.util.ArrayList();
				while (!this.closed)
				{
					this.selector.select();
					global::java.util.Iterator keys = this.selector.selectedKeys().iterator();
					while (keys.hasNext())
					{
						global::java.nio.channels.SelectionKey key = (global::java.nio.channels.SelectionKey)keys.next();
						// The key must be taken out of the selected set by hand, otherwise the
						// next select would report it again even with no new data.
						keys.remove();
						((global::java.nio.Buffer)byteBuffer).clear();
						((global::java.nio.channels.DatagramChannel)key.channel()).receive(byteBuffer);
						// After receive, the buffer position equals the number of bytes received.
						// For example, a 120-byte packet gives position 120, so only
						// buffer[0..119] is parsed.
						global::cytanor.mdns.Message message = global::cytanor.mdns.Message.fromByteArray(buffer, byteBuffer.position());
						global::java.util.Iterator questions = message.getQuestions().iterator();
						while (questions.hasNext())
						{
							global::cytanor.mdns.Question question = (global::cytanor.mdns.Question)questions.next();
							// The question name is matched as a lowercased short name:
							// "_HTTP._tcp.local." becomes "_http._tcp", which is then looked up as
							// a publishedRecords key.
							string type = global::cytanor.mdns.AbstractMulticastDNS.toShortName(global::java.lang.String.instancehelper_toLowerCase(question.getName()));
							global::java.util.List records = (global::java.util.List)this.publishedRecords.get(type);
							if (records != null)
							{
								global::java.util.Iterator recordIterator = records.iterator();
								while (recordIterator.hasNext())
								{
									global::cytanor.mdns.record.Record record = (global::cytanor.mdns.record.Record)recordIterator.next();
									answers.add(record);
								}
							}
						}
						// Answers and authority records are scanned together as one list.
						global::java.util.ArrayList received = new global::java.util.ArrayList();
						received.addAll(message.getAnswers());
						received.addAll(message.getAuthoritativeAnswers());
						// PTR records are handled in a pass of their own before SRV and TXT. This
						// lets a packet that carries a PTR and its SRV and TXT records be resolved
						// in one go. A PTR named "_http._tcp.local." that points at
						// "printer._http._tcp.local." maps that instance name to "_http._tcp".
						global::java.util.Iterator ptrIterator = received.iterator();
						while (ptrIterator.hasNext())
						{
							global::cytanor.mdns.record.Record record = (global::cytanor.mdns.record.Record)ptrIterator.next();
							if (record is global::cytanor.mdns.record.PtrRecord)
							{
								this.serviceTypes.put(((global::cytanor.mdns.record.PtrRecord)record).getServiceName(), AbstractMulticastDNS.toShortName(record.getName()));
							}
						}
						global::java.util.Iterator detailIterator = received.iterator();
						while (detailIterator.hasNext())
						{
							global::cytanor.mdns.record.Record record = (global::cytanor.mdns.record.Record)detailIterator.next();
							if (record is global::cytanor.mdns.record.SrvRecord || record is global::cytanor.mdns.record.TxtRecord)
							{
								// An SRV or TXT record is dropped unless a PTR naming this exact
								// instance was seen earlier in this packet or in an earlier one.
								string serviceType = (string)this.serviceTypes.get(record.getName());
								if (serviceType != null)
								{
									// serviceListeners is read here under the lock taken by
									// queryService and removeServiceListener, and a copy is iterated.
									global::java.util.Collection listeners;
									global::System.Threading.Monitor.Enter(this.serviceListeners);
									try
									{
										listeners = (global::java.util.Collection)this.serviceListeners.get(serviceType);
										if (listeners != null)
										{
											listeners = new global::java.util.ArrayList(listeners);
										}
									}
									finally
									{
										global::System.Threading.Monitor.Exit(this.serviceListeners);
									}
									if (listeners != null)
									{
										// Callbacks run on the listener thread after the lock is
										// released, so a slow listener does not hold up threads
										// calling queryService or removeServiceListener.
										if (record is global::cytanor.mdns.record.SrvRecord)
										{
											global::cytanor.mdns.record.SrvRecord srvRecord = (global::cytanor.mdns.record.SrvRecord)record;
											global::java.util.Iterator listenerIterator = listeners.iterator();
											while (listenerIterator.hasNext())
											{
												global::cytanor.mdns.ServiceListener listener = (global::cytanor.mdns.ServiceListener)listenerIterator.next();
												listener.onServiceReceived(srvRecord.getName(), srvRecord.getTarget(), srvRecord.getPort());
											}
										}
										else
										{
											global::cytanor.mdns.record.TxtRecord txtRecord = (global::cytanor.mdns.record.TxtRecord)record;
											global::java.util.Iterator listenerIterator = listeners.iterator();
											while (listenerIterator.hasNext())
											{
												global::cytanor.mdns.ServiceListener listener = (global::cytanor.mdns.ServiceListener)listenerIterator.next();
												listener.onTextReceived(txtRecord.getName(), txtRecord.getText());
											}
										}
									}
								}
							}
						}
						// The response carries RESPONSE | AUTHORATIVE, 32768 | 1024 = 33792, and
						// the id defaults to 0 because it is never set.
						if (answers.size() > 0)
						{
							global::cytanor.mdns.Message response = new global::cytanor.mdns.Message();
							response.setFlags(global::cytanor.mdns.Message.FLAGS_RESPONSE | global::cytanor.mdns.Message.FLAGS_AUTHORATIVE);
							response.addAnswers(answers);
							this.send(response);
							answers.clear();
						}
					}
				}
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception error = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (!this.closed)
				{
					this.logError(error);
				}
			}
		}

		// Serializes the message once and sends the same bytes on every channel, to the IPv4 or
		// IPv6 group depending on the channel. A failure on one channel is logged and the
		// remaining channels are still tried. It runs on the listener thread for responses and on
		// the caller's thread for queryService.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		private void send(global::cytanor.mdns.Message message)
		{
			byte[] data = message.toByteArray();
			global::java.util.Iterator channelIterator = this.channels.iterator();
			while (channelIterator.hasNext())
			{
				global::java.nio.channels.DatagramChannel channel = (global::java.nio.channels.DatagramChannel)channelIterator.next();
				global::java.net.InetAddress localAddress = ((global::java.net.InetSocketAddress)channel.getLocalAddress()).getAddress();
				global::java.net.InetSocketAddress target;
				// Each channel is bound to the wildcard address of its own family, so the type of
				// its local address tells which group to send to.
				if (localAddress is global::java.net.Inet4Address)
				{
					target = global::cytanor.mdns.AbstractMulticastDNS.ipv4Target;
				}
				else
				{
					target = global::cytanor.mdns.AbstractMulticastDNS.ipv6Target;
				}
				try
				{
					// The byte array is wrapped again for each channel because send moves the
					// buffer's position to the end.
					channel.send(global::java.nio.ByteBuffer.wrap(data), target);
				}
				catch (global::java.io.IOException ex)
				{
					global::java.io.IOException error = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.io.IOException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping);
					this.logError(error);
				}
			}
		}

		// Adds a trailing dot and then "local." when they are missing. For example, "_http._tcp"
		// becomes "_http._tcp." and then "_http._tcp.local.", while "host.local" only gains the
		// dot. A name that already ends in ".local." is returned unchanged.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string toFullName(string str)
		{
			if (!global::java.lang.String.instancehelper_endsWith(str, "."))
			{
				str = new global::java.lang.StringBuilder().append(str).append(".").toString();
			}
			if (!global::java.lang.String.instancehelper_endsWith(str, ".local."))
			{
				str = new global::java.lang.StringBuilder().append(str).append("local.").toString();
			}
			return str;
		}

		// Strips the suffix at most once, and only when the string really ends with it. Otherwise
		// the string comes back as it was.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string removeSuffix(string str, string suffix)
		{
			if (global::java.lang.String.instancehelper_endsWith(str, suffix))
			{
				return global::java.lang.String.instancehelper_substring(str, 0, global::java.lang.String.instancehelper_length(str) - global::java.lang.String.instancehelper_length(suffix));
			}
			return str;
		}

		// Inverse of toFullName for local names: "_http._tcp.local." becomes "_http._tcp.local"
		// and then "_http._tcp". A name outside .local only loses its trailing dot.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string toShortName(string str)
		{
			return global::cytanor.mdns.AbstractMulticastDNS.removeSuffix(global::cytanor.mdns.AbstractMulticastDNS.removeSuffix(str, "."), ".local");
		}

		// Walks every interface that is not loopback, supports multicast, is not virtual and has
		// an address. For each of its addresses it opens a channel that joins the matching group
		// and listens on port 5353. A failure for one address is logged, and the constructor goes
		// on with the rest. The listener thread is started last so that every channel is
		// registered before the first select. It is a daemon thread, so it does not keep the
		// process alive by itself.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public AbstractMulticastDNS()
		{
			this.channels = new global::java.util.ArrayList();
			this.publishedRecords = new global::java.util.concurrent.ConcurrentHashMap();
			this.serviceListeners = new global::java.util.HashMap();
			this.serviceTypes = new global::java.util.HashMap();
			this.hostName = global::java.net.InetAddress.getLocalHost().getHostName();
			this.selector = global::java.nio.channels.Selector.open();
			global::java.util.Enumeration interfaces = global::java.net.NetworkInterface.getNetworkInterfaces();
			while (interfaces.hasMoreElements())
			{
				global::java.net.NetworkInterface networkInterface = (global::java.net.NetworkInterface)interfaces.nextElement();
				global::java.util.Enumeration addresses = networkInterface.getInetAddresses();
				if (!networkInterface.isLoopback() && networkInterface.supportsMulticast() && !networkInterface.isVirtual() && !networkInterface.isVirtual() && addresses.hasMoreElements())
				{
					while (addresses.hasMoreElements())
					{
						global::java.net.InetAddress address = (global::java.net.InetAddress)addresses.nextElement();
						try
						{
							global::java.net.InetAddress group;
							global::java.net.StandardProtocolFamily family;
							if (address is global::java.net.Inet4Address)
							{
								group = global::cytanor.mdns.AbstractMulticastDNS.ipv4Group;
								family = global::java.net.StandardProtocolFamily.INET;
								// Only the first IPv4 and the first IPv6 address found on any
								// interface are kept; publishService uses them for the host's A
								// and AAAA records.
								if (this.localIpv4 == null)
								{
									this.localIpv4 = (global::java.net.Inet4Address)address;
								}
							}
							else
							{
								group = global::cytanor.mdns.AbstractMulticastDNS.ipv6Group;
								family = global::java.net.StandardProtocolFamily.INET6;
								if (this.localIpv6 == null)
								{
									this.localIpv6 = (global::java.net.Inet6Address)address;
								}
							}
							global::java.nio.channels.DatagramChannel channel = global::java.nio.channels.DatagramChannel.open(family);
							// Address reuse is required because several channels in this process,
							// one per address, all bind the same port 5353.
							channel.setOption(global::java.net.StandardSocketOptions.SO_REUSEADDR, global::java.lang.Boolean.TRUE);
							channel.setOption(global::java.net.StandardSocketOptions.IP_MULTICAST_IF, networkInterface);
							// Sets the multicast TTL to 255.
							channel.setOption(global::java.net.StandardSocketOptions.IP_MULTICAST_TTL, global::java.lang.Integer.valueOf(255));
							channel.configureBlocking(false);
							channel.join(group, networkInterface);
							// Binds the wildcard address rather than the interface address, so the
							// channel receives the group traffic it has just joined.
							channel.bind(new global::java.net.InetSocketAddress(global::cytanor.mdns.AbstractMulticastDNS.PORT));
							channel.register(this.selector, global::java.nio.channels.SelectionKey.OP_READ);
							this.channels.add(channel);
						}
						catch (global::System.Exception ex)
						{
							global::java.lang.Exception error = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
							if (error == null)
							{
								throw;
							}
							this.logError(error);
						}
					}
				}
			}
			this.listenerThread = new global::cytanor.mdns.AbstractMulticastDNS.ListenerThread(this, "MulticastDNS listening");
			this.listenerThread.setDaemon(true);
			this.listenerThread.start();
		}

		// Builds the record set for one service instance. It has a PTR from the type to the
		// instance, a PTR from the DNS-SD service list to the type, an SRV with priority 0 and
		// weight 0 pointing at hostName:port, and the TXT. A and AAAA records for hostName are
		// added when a local address is known. The list is stored under the type string exactly as
		// passed, and replaces any earlier list under that key. listen answers a question whose
		// lowercased short name equals that key; for example, type "_http._tcp" matches a question
		// for "_http._tcp.local.".
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public virtual void publishService(string type, string name, int port, string txt)
		{
			string fullType = global::cytanor.mdns.AbstractMulticastDNS.toFullName(type);
			name = global::cytanor.mdns.AbstractMulticastDNS.toFullName(name);
			global::java.util.ArrayList records = new global::java.util.ArrayList();
			records.add(new global::cytanor.mdns.record.PtrRecord(fullType, name));
			records.add(new global::cytanor.mdns.record.PtrRecord("_services._dns-sd._udp", fullType));
			records.add(new global::cytanor.mdns.record.SrvRecord(name, 0, 0, port, this.hostName));
			records.add(new global::cytanor.mdns.record.TxtRecord(name, txt));
			if (this.localIpv4 != null)
			{
				records.add(new global::cytanor.mdns.record.ARecord(this.hostName, this.localIpv4));
			}
			if (this.localIpv6 != null)
			{
				records.add(new global::cytanor.mdns.record.AAAARecord(this.hostName, this.localIpv6));
			}
			this.publishedRecords.put(type, records);
		}

		// Registers the listener under serviceName as given, then multicasts a query for records
		// of any type (TYPE_ANY) in class CLASS_INTERNET; listeners are notified from the listener
		// thread as replies arrive.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public virtual void queryService(string serviceName, global::cytanor.mdns.ServiceListener listener)
		{
			global::cytanor.mdns.Message query = new global::cytanor.mdns.Message();
			query.getQuestions().add(new global::cytanor.mdns.Question(global::cytanor.mdns.AbstractMulticastDNS.toFullName(serviceName), global::cytanor.mdns.record.Record.TYPE_ANY, global::cytanor.mdns.record.Record.CLASS_INTERNET));
			global::java.util.Map lockObject = this.serviceListeners;
			global::System.Threading.Monitor.Enter(lockObject);
			try
			{
				global::java.util.Collection listeners = (global::java.util.Collection)this.serviceListeners.get(serviceName);
				if (listeners == null)
				{
					listeners = new global::java.util.LinkedList();
					this.serviceListeners.put(serviceName, listeners);
				}
				listeners.add(listener);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(lockObject);
			}
			// The query is sent only after the listener is registered, so a reply handled by the
			// listener thread straight away already finds it.
			this.send(query);
		}

		// Removes one listener from the collection for serviceName under the same lock. An unknown
		// name or listener changes nothing, and a collection left empty stays in the map.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void removeServiceListener(string serviceName, global::cytanor.mdns.ServiceListener listener)
		{
			global::java.util.Map lockObject = this.serviceListeners;
			global::System.Threading.Monitor.Enter(lockObject);
			try
			{
				global::java.util.Collection listeners = (global::java.util.Collection)this.serviceListeners.get(serviceName);
				if (listeners != null)
				{
					listeners.remove(listener);
				}
			}
			finally
			{
				global::System.Threading.Monitor.Exit(lockObject);
			}
		}

		// closed is set first, so the exception that listen gets once the selector is closed ends
		// the thread without being logged. An IOException from closing the selector or a channel
		// is logged, not thrown.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void close()
		{
			this.closed = true;
			try
			{
				this.selector.close();
				global::java.util.Iterator channelIterator = this.channels.iterator();
				while (channelIterator.hasNext())
				{
					global::java.nio.channels.DatagramChannel channel = (global::java.nio.channels.DatagramChannel)channelIterator.next();
					channel.close();
				}
			}
			catch (global::java.io.IOException ex)
			{
				global::java.io.IOException error = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.io.IOException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping);
				this.logError(error);
			}
		}

		// Lets C# using blocks and Dispose callers shut down through close.
		[global::IKVM.Attributes.HideFromJava]
		void global::System.IDisposable.Dispose()
		{
			this.close();
		}

		// Resolves the standard mDNS groups for IPv4 and IPv6 and builds their port-5353 send
		// targets once for all instances. A resolution failure is printed to standard error and
		// leaves the group fields null.
		static AbstractMulticastDNS()
		{
			global::java.net.InetAddress ipv4 = null;
			global::java.net.InetAddress ipv6 = null;
			try
			{
				ipv4 = global::java.net.InetAddress.getByName("224.0.0.251");
				ipv6 = global::java.net.InetAddress.getByName("FF02::FB");
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception error = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				global::java.lang.Throwable.instancehelper_printStackTrace(error, global::java.lang.System.err);
			}
			global::cytanor.mdns.AbstractMulticastDNS.ipv4Group = ipv4;
			global::cytanor.mdns.AbstractMulticastDNS.ipv6Group = ipv6;
			global::cytanor.mdns.AbstractMulticastDNS.ipv4Target = new global::java.net.InetSocketAddress(global::cytanor.mdns.AbstractMulticastDNS.ipv4Group, AbstractMulticastDNS.PORT);
			global::cytanor.mdns.AbstractMulticastDNS.ipv6Target = new global::java.net.InetSocketAddress(global::cytanor.mdns.AbstractMulticastDNS.ipv6Group, AbstractMulticastDNS.PORT);
		}

		// Receives every error caught on the listener thread, in send, in the constructor and in
		// close. It may therefore be called on any of these threads.
		protected internal abstract void logError(global::System.Exception t);

		// Standard mDNS port, used both for binding and for the send targets.
		private const int PORT = 5353;

		private static global::java.net.InetAddress ipv4Group;

		private static global::java.net.InetAddress ipv6Group;

		private static global::java.net.InetSocketAddress ipv4Target;

		private static global::java.net.InetSocketAddress ipv6Target;

		// One selector serves all channels; listen blocks on it and close closes it.
		private global::java.nio.channels.Selector selector;

		[global::IKVM.Attributes.Signature("Ljava/util/List<Ljava/nio/channels/DatagramChannel;>;")]
		private global::java.util.List channels;

		private global::java.lang.Thread listenerThread;

		// Written by close on the caller's thread and read by the listener thread's loop and catch
		// block.
		private bool closed;

		private global::java.net.Inet4Address localIpv4;

		private global::java.net.Inet6Address localIpv6;

		// A concurrent map, because publishService writes to it from caller threads while listen
		// reads it on the listener thread.
		[global::IKVM.Attributes.Signature("Ljava/util/concurrent/ConcurrentHashMap<Ljava/lang/String;Ljava/util/List<Lcom/solrivik/mdns/record/Record;>;>;")]
		private global::java.util.concurrent.ConcurrentHashMap publishedRecords;

		// A plain HashMap whose own monitor is locked by every method that reads or changes it.
		[global::IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/String;Ljava/util/Collection<Lcom/solrivik/mdns/ServiceListener;>;>;")]
		private global::java.util.Map serviceListeners;

		// Maps a full instance name to the short service type taken from a PTR record. Only listen
		// reads or writes it.
		[global::IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		private global::java.util.Map serviceTypes;

		private string hostName;

		// Runs the owner's listen loop on its own named thread.
		[global::IKVM.Attributes.SourceFile("SourceFile")]
		internal class ListenerThread : global::java.lang.Thread
		{
			internal AbstractMulticastDNS owner;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal ListenerThread(global::cytanor.mdns.AbstractMulticastDNS owner, string name) : base(name)
			{
				this.owner = owner;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void run()
			{
				this.owner.listen();
			}
		}
	}
}
