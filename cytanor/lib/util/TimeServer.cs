/*
 * Reads the current time from public NTP pool servers over UDP and falls back to the local clock
 * when none answers. currentTimeMillis passes the local time to getServerTime, which sends it as
 * the transmit timestamp of a 48-byte request. getServerTime tries each pool host in turn until
 * one replies and converts the reply's transmit timestamp back to Unix milliseconds. setValue and
 * getValue move 32-bit big-endian values into and out of the packet buffers.
 */
namespace cytanor.lib.util
{
    using System;
    using global::System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// NTC Time Server. Used to get the Time from Internet
    /// </summary>
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    public class TimeServer : global::java.lang.Object
    {
        /// <summary>
        /// Offset in milliseconds between the NTP time origin and the Unix epoch; subtracting it
        /// converts Unix milliseconds to milliseconds since the NTP origin.
        /// </summary>
        private const long JAN1900 = -2208988800000L;

        /// <summary>
        /// Returns a <code>long</code> containing current time in milliseconds.
        /// </summary>
        /// <returns>
        /// time in milliseconds since midnight, January 1, 1970.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long currentTimeMillis()
        {
            long time = global::java.lang.System.currentTimeMillis();
            try
            {
                // Any failure, including a failed name lookup or a timeout on every server, keeps
                // the local time and is only logged at debug level.
                time = getServerTime(time);
            }
            catch (global::System.Exception ex)
            {
                global::System.Exception error = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                global::cytanor.logging.LogManager.getConfigLogger().debug(error);
            }
            return time;
        }
        
        /// <summary>
        /// Gets network time
        /// Protocol
        /// Client sends udp request to port 123
        /// Server response, time as a second count
        /// </summary>
        /// <param name="time">
        /// Current system time acts as a transmit time for server
        /// </param>
        /// <returns>
        /// Time of the server
        /// <exception cref="T:java.io.IOException">
        /// read/write exceptions
        /// </exception></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.io.IOException"})]
        internal static long getServerTime(long time)
        {
            byte[] request = new byte[48];
            request[0] = 27;
            // Only whole seconds are sent, in bytes 40 to 43, the seconds field of the transmit
            // timestamp; the fraction bytes stay zero.
            long transmitSeconds = (time - JAN1900) / 1000L;
            setValue(transmitSeconds, request, 40);
            global::java.net.DatagramSocket socket = new global::java.net.DatagramSocket();
            // Each receive waits at most 150 ms before throwing, which moves the loop on to the
            // next server.
            socket.setSoTimeout(150);
            // All five host names are resolved before any packet is sent, so a failed lookup
            // throws out of the method at this point.
            global::java.net.DatagramPacket[] packets = new global::java.net.DatagramPacket[] {
                new global::java.net.DatagramPacket(request, request.Length, global::java.net.InetAddress.getByName("3.pool.ntp.org"), 123),
                new global::java.net.DatagramPacket(request, request.Length, global::java.net.InetAddress.getByName("2.pool.ntp.org"), 123),
                new global::java.net.DatagramPacket(request, request.Length, global::java.net.InetAddress.getByName("1.pool.ntp.org"), 123),
                new global::java.net.DatagramPacket(request, request.Length, global::java.net.InetAddress.getByName("0.pool.ntp.org"), 123),
                new global::java.net.DatagramPacket(request, request.Length, global::java.net.InetAddress.getByName("pool.ntp.org"), 123)
            };
            byte[] response = new byte[48];
            global::java.io.IOException error = null;
            foreach (global::java.net.DatagramPacket packet in packets)
            {
                try
                {
                    socket.send(packet);
                    // The first reply ends the loop and clears any earlier error; if every server
                    // fails, the last exception is rethrown after the socket is closed.
                    socket.receive(new global::java.net.DatagramPacket(response, response.Length));
                    error = null;
                    break;
                }
                catch (global::java.io.IOException ex)
                {
                    error = ex;
                }
            }
            socket.close();
            if (error != null)
            {
                throw error;
            }
            long seconds = getValue(response, 40);
            // Seconds with the top bit clear are taken to lie past the wrap of the 32-bit NTP
            // seconds counter, so 2^32 is added to keep the result moving forward.
            if ((seconds & 2147483648L) == 0L)
            {
                seconds |= 4294967296L;
            }
            // Scales the 32-bit fraction to milliseconds: 0x80000000 (half a second) times 500
            // divided by 2147483647 gives 500.
            long fraction = getValue(response, 44) * 500L / 2147483647L;
            return seconds * 1000L + JAN1900 + fraction;
        }
        
        private static void setValue(long value, byte[] buffer, int offset)
        {
            // Stores the low 32 bits, most significant byte first; any higher bits are dropped.
            buffer[offset++] = (byte)(value >> 24);
            buffer[offset++] = (byte)(value >> 16);
            buffer[offset++] = (byte)(value >> 8);
            buffer[offset] = (byte)value;
        }
        
        private static long getValue(byte[] buffer, int offset)
        {
            // byte is unsigned here, so no sign extension occurs and the result lies between 0 and
            // 2^32 - 1.
            return ((long)buffer[offset] << 24) | ((long)buffer[offset + 1] << 16) | ((long)buffer[offset + 2] << 8) | buffer[offset + 3];
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimeServer()
        {
        }
    }
}
