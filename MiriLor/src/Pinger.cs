using System;
using System.Text;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Sockets;

namespace MiriLor
{
    // Main ICMP object
    public class IcmpPacket
    {
        /// <summary>
        /// Serialize writes these fields in this order: 1 + 1 + 2 + 2 + 2 = an 8-byte header, then
        /// Data.
        /// </summary>
        public byte Type;            // type of message
        public byte SubCode;         // type of sub code
        public UInt16 CheckSum;       // ones complement checksum of struct
        public UInt16 Identifier;      // identifier
        public UInt16 SequenceNumber;  // sequence number
        public byte[] Data;           // byte data
    }

    public class Pinger
    {
        private const int SOCKET_ERROR = -1;
        private const int ICMP_ECHO = 8;
        private const int ANYPORT = 0;
        static public byte[] ReceiveBuffer;

        static public byte[] SendBuffer;

        // Serialize the entire ICMP message to a byte array. The size
        // parameter tells us how many bytes to fill with the Data
        // field.
        public static int Serialize(IcmpPacket packet, byte[] Buffer, int SegmentSize, int PingData)
        {
            // Returns -1 unless header plus PingData equals SegmentSize, e.g. PingData 32 needs
            // SegmentSize 40. Buffer must hold that many bytes and Data at least PingData bytes,
            // or Array.Copy throws.
            int Size = 0;

            int Offset = 0;
            byte[] bytType = new byte[1] { packet.Type };
            byte[] bytCode = new byte[1] { packet.SubCode };
            // BitConverter writes multi-byte fields in machine byte order. The checksum is
            // computed over this same layout, and a one's complement sum gives the same result in
            // either byte order.
            byte[] bytCheckSum = BitConverter.GetBytes(packet.CheckSum);

            byte[] bytID = BitConverter.GetBytes(packet.Identifier);
            byte[] bytSequence = BitConverter.GetBytes(packet.SequenceNumber);

            Array.Copy(bytType, 0, Buffer, Offset, bytType.Length);
            Offset += bytType.Length;

            Array.Copy(bytCode, 0, Buffer, Offset, bytCode.Length);
            Offset += bytCode.Length;

            Array.Copy(bytCheckSum, 0, Buffer, Offset, bytCheckSum.Length);
            Offset += bytCheckSum.Length;

            Array.Copy(bytID, 0, Buffer, Offset, bytID.Length);
            Offset += bytID.Length;

            Array.Copy(bytSequence, 0, Buffer, Offset, bytSequence.Length);
            Offset += bytSequence.Length;

            Array.Copy(packet.Data, 0, Buffer, Offset, PingData);
            Offset += PingData;

            if (Offset != SegmentSize)
            {
                Size = -1;
                return Size;
            }

            Size = Offset;

            return Size;
        }

        // This function computes the ones complement checksum
        // of an ICMP packet
        public static UInt16 checksum(UInt16[] buffer, int size)
        {
            // An int accumulator holds up to 32768 words of 0xFFFF without overflowing.
            int checksum = 0;
            int index = 0;

            while (size > 0)
            {
                UInt16 val = buffer[index];
                checksum += Convert.ToInt32(buffer[index]);
                index++;
                size--;
            }

            // Carries are folded back twice. Example: 0x2FFFE gives 0x2 + 0xFFFE = 0x10000, then
            // 0x10001; the low 16 bits of its complement are 0xFFFE.
            checksum = (checksum >> 16) + (checksum & 0xffff);
            checksum += (checksum >> 16);

            return (UInt16)(~checksum);
        }

        /// <summary>
        /// Exceptions are caught and not rethrown. The socket returned may be null, or open but not
        /// bound, and the caller cannot tell which.
        /// </summary>
        public static Socket NewIcmpSocket(String strLocalIpAddress, String strRemoteIpAddress)
        {
            Socket socket = null;

            try
            {
                // create a ICMP/icmp socket
                socket = new Socket(AddressFamily.InterNetwork,
                    SocketType.Raw, ProtocolType.Icmp);

                if (socket == null)
                {
                    throw new Exception();
                }

                // set the receive and send timeouts
                socket.SetSocketOption(SocketOptionLevel.Socket,
                        SocketOptionName.SendTimeout, 1000);
                socket.SetSocketOption(SocketOptionLevel.Socket,
                        SocketOptionName.ReceiveTimeout, 1000);

                // set the receive and send buffer sizes
                socket.ReceiveBufferSize = 65535;
                socket.SendBufferSize = 65535;

                // Let's set the TTL, timeouts...
                socket.ReceiveTimeout = 1000;
                // With these timeouts, a ReceiveFrom that gets nothing for 1 s throws
                // SocketException TimedOut, which PingHost turns into -7.
                socket.SendTimeout = 1000;

                // bind to the local address
                IPAddress localAddress = IPAddress.Parse(strLocalIpAddress);
                IPEndPoint localEndPoint = new IPEndPoint(localAddress, ANYPORT);
                // Binding picks the interface the raw socket uses. strLocalIpAddress must be an
                // address of this machine, or Bind fails with AddressNotAvailable.
                socket.Bind(localEndPoint);
            }
            catch (SocketException sockEx)
            {
                switch (sockEx.SocketErrorCode)
                {
                    case SocketError.AccessDenied:
                        {
                            String tmp = sockEx.Message;
                            break;
                        }

                    case SocketError.InvalidArgument:
                        {
                            String tmp = sockEx.Message;
                            break;
                        }

                    case SocketError.AddressNotAvailable:
                        {
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                String tmp = ex.Message;
            }

            return (socket);
        }

        /// <summary>
        /// Uses the managed Ping class, which needs no raw socket. Returns false for an invalid
        /// address, any status other than Success, or any exception.
        /// </summary>
        public static bool PingTest(String strRemoteIpAddr, int iTimeoutMSec)
        {
            if (!raltatec.socklib.IsValidIPAddress(strRemoteIpAddr))
            {
                return (false);
            }
            try
            {
                //Create a Ping object.
                Ping objPin = new Ping();
                //Create a PingOptions object with the default settings
                PingOptions PO = new PingOptions();
                PO.DontFragment = true;

                //Create a Ping reply object and assign the return value of the ping,
                //this will call the Send method of the ping object, the IP will be assigned
                String strIpAddr = strRemoteIpAddr;
                int iTimeout = iTimeoutMSec;
                String strData = "xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx";

                byte[] Btes = System.Text.Encoding.ASCII.GetBytes(strData);

                // Parameters are strIpAddr, iTimeout, Buffer, Options...
                PingReply PR = objPin.Send(strIpAddr, iTimeout, Btes, PO);

                if (PR.Status == IPStatus.Success)
                {
                    return (true);
                }
            }
            catch (Exception ex)
            {
            }

            return (false);
        }


        // The guts of our ping code. We need a raw socket to get to ICMP/icmp. Also, we need
        // to serialize the ICMP data into a buffer that has been passed down to this method.
        // After that, we should have a solid Ping message that we can then send through the
        // socket.
        public static int PingHost(String strLocalIpAddress, String strRemoteIpAddress,
            int iPingDataSize, int iNIterations, int iMaxDelay)
        {
            // Success returns the total milliseconds for all iNIterations round trips, not an
            // average; 4 trips of about 2 ms return about 8. Negative values: -1 no answer to the
            // pre-check, -2/-3 serialize size mismatch, -4/-5 SOCKET_ERROR, -6 over iMaxDelay, -7
            // timeout, -8 message size, -9 other socket error, -17 any other exception.
            IPAddress sendaddr = null;
            IPEndPoint sendep = null;
            EndPoint sendepbase = null;

            IPAddress receiveaddr = null;
            IPEndPoint receiveep = null;
            EndPoint receiveepbase = null;

            // how many bytes were received
            int iBytes = 0;

            DateTime StartTime = DateTime.Now;
            TimeSpan LapsedTime = DateTime.Now - StartTime;

            Socket sockIcmp = null;

            // the buffers are static; make sure that we create them only once
            if (ReceiveBuffer == null)
            {
                ReceiveBuffer = new byte[65536]; // 64K
            }

            if (SendBuffer == null)
            {
                SendBuffer = new byte[65536]; // 64K
            }

            try
            {
                // A 100 ms managed ping runs first, so an absent host returns -1 fast instead of
                // waiting out the 1 s raw receive timeout.
                if (!PingTest(strRemoteIpAddress, 100))
                {
                    // Failed the ping test - no host there
                    return (-1);
                }

                // If this returns null, SendTo below throws NullReferenceException, which ends in
                // -17.
                sockIcmp = NewIcmpSocket(strLocalIpAddress, strRemoteIpAddress);

                // target
                sendaddr = IPAddress.Parse(strRemoteIpAddress);
                sendep = new IPEndPoint(sendaddr, ANYPORT);
                sendepbase = sendep;

                // source (us)
                receiveaddr = IPAddress.Parse(strLocalIpAddress);
                receiveep = new IPEndPoint(receiveaddr, ANYPORT);
                receiveepbase = receiveep;

                // create our ICMP packet
                int PacketSize = 0;
                IcmpPacket packet = new IcmpPacket();

                // type of message
                packet.Type = ICMP_ECHO;

                // type of sub code
                packet.SubCode = 0;

                // The checksum field must be zero while the checksum is computed. It is filled in
                // afterwards and the packet serialized again.
                packet.CheckSum = UInt16.Parse("0");
                packet.Identifier = UInt16.Parse("45");
                packet.SequenceNumber = UInt16.Parse("0");

                // fill the data section with something
                int DataSize = iPingDataSize;
                packet.Data = new byte[DataSize];
                for (int i = 0; i < DataSize; i++)
                {
                    packet.Data[i] = (byte)'\0';
                }

                // this is the actually size that will be sent over the wire
                PacketSize = DataSize + 8;

                // an odd sized packet is padded with a zero byte for the checksum
                byte[] icmp_pkt_buffer = new byte[PacketSize + (PacketSize % 2)];
                int uintPacketSize = 0;

                // Serialize the struct into a byte array
                uintPacketSize = Serialize(packet, icmp_pkt_buffer, PacketSize, DataSize);

                if (uintPacketSize == -1)
                {
                    return (-2);
                }

                // crank in the checksum

                // divide by 2 since a ushort is 2 bytes...
                double dBuffer = Convert.ToDouble(uintPacketSize);
                // Odd sizes round up to whole words. DataSize 33 gives PacketSize 41, a 42-byte
                // buffer with a trailing zero byte, and 21 words.
                double dUShorts = Math.Ceiling(dBuffer / 2);
                int iUShorts = Convert.ToInt32(dUShorts);

                UInt16[] icmp_pkt_ushort_buffer = new UInt16[iUShorts];

                int j = 0;
                // the Id constitutes two bytes in the packet. format as a ushort
                // and skip two bytes
                for (int i = 0; i < iUShorts; i++)
                {
                    // Reading two bytes at j stays in bounds for odd sizes only because of that
                    // padding byte.
                    icmp_pkt_ushort_buffer[i] = BitConverter.ToUInt16(icmp_pkt_buffer, j);//Id
                    j += 2;
                }

                // now, let's calculate the checksum of the packet
                UInt16 uiCheckSum = checksum(icmp_pkt_ushort_buffer,
                            iUShorts);

                packet.CheckSum = uiCheckSum;

                // add it to the packet, otherwise the other side will complain
                uintPacketSize = Serialize(packet, SendBuffer, PacketSize, DataSize);

                if (uintPacketSize == -1)
                {
                    return (-3);
                }

                // start the timer
                StartTime = DateTime.Now;

                // send the icmp packet
                for (int i = 0; i < iNIterations; i++)
                {
                    iBytes = sockIcmp.SendTo(SendBuffer, PacketSize,
                        SocketFlags.None, sendepbase);

                    if (iBytes == SOCKET_ERROR)
                    {
                        return (-4);
                    }

                    // The reply's content is not checked. Any ICMP packet this raw socket receives
                    // counts as a round trip.
                    iBytes = sockIcmp.ReceiveFrom(ReceiveBuffer, 65536,
                        SocketFlags.None, ref receiveepbase);

                    // not a single byte came back
                    if (iBytes == SOCKET_ERROR)
                    {
                        return (-5);
                    }

                    // check the time so far
                    if (iBytes > 0)
                    {
                        // A timed-out ReceiveFrom throws instead of returning, so this branch runs
                        // for every reply that arrives within the socket timeout.
                        LapsedTime = DateTime.Now - StartTime;

                        if ((int)LapsedTime.TotalMilliseconds > iMaxDelay)
                        {
                            // packets are taking too long on a shared Wave LAN
                            // this means the other side has gone away
                            return (-6);
                        }
                    }
                } // end of send and receive loop

                // calculate the total lapsed time
                LapsedTime = DateTime.Now - StartTime;

                // report our RTT
                return ((int)LapsedTime.TotalMilliseconds);
            }
            catch (SocketException sockEx)
            {
                // something went wrong
                switch (sockEx.SocketErrorCode)
                {
                    case SocketError.TimedOut:
                    {
                        return (-7);
                    }

                    case SocketError.MessageSize:
                    {
                        return (-8);
                    }
                }
                return (-9);
            }
            catch (Exception)
            {
                return (-17);
            }
            finally
            {
                // Runs on every return path, including the early negative codes.
                if (sockIcmp != null)
                {
                    sockIcmp.Close();
                    sockIcmp = null;
                }
            }
        }
    } // end of Ping
}
