// Stand-in for Microsoft SQL Server: one client connection. It answers the TDS messages JALRAVIO.Database.System
// sends (pre-login, LOGIN7, and the RPC of usp_Versions_Get with varchar/datetime output parameters) and no others.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    internal class TdsSession
    {
        private const byte PACKET_RPC = 0x03;
        private const byte PACKET_REPLY = 0x04;
        private const byte PACKET_LOGIN7 = 0x10;
        private const byte PACKET_PRELOGIN = 0x12;
        private const byte TYPE_BIGVARCHAR = 0xA7;
        private const byte TYPE_DATETIMEN = 0x6F;
        private const string PROCEDURE = "usp_Versions_Get";
        private const string SERVER_NAME = "SqlServerStandIn";
        // SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, flags 0xD0, sort id 52 (code page 1252)
        private static readonly byte[] COLLATION = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly Encoding VARCHAR_ENCODING = Encoding.GetEncoding(1252);

        private readonly Stream _stream;
        private readonly Dictionary<string, string> _settings;
        private byte _packetId;

        public TdsSession(Stream stream, Dictionary<string, string> settings)
        {
            _stream = stream;
            _settings = settings;
        }

        public void Run()
        {
            byte type;
            byte[] message;
            while (ReadMessage(out type, out message))
            {
                switch (type)
                {
                    case PACKET_PRELOGIN:
                        Send(PreLoginReply());
                        break;
                    case PACKET_LOGIN7:
                        Send(LoginReply());
                        break;
                    case PACKET_RPC:
                        Send(RpcReply(message));
                        break;
                    // Every other message type, such as a SQL batch, an attention signal or a
                    // transaction-manager request, throws and so ends the connection, where SQL
                    // Server would handle it.
                    default:
                        throw new NotSupportedException("TDS message type 0x" + type.ToString("X2"));
                }
            }
        }

        /// <summary>
        /// The client's pre-login options are never read, so this reply is fixed and always reports
        /// encryption as not supported, whereas SQL Server answers according to its own
        /// configuration.
        /// </summary>
        private static byte[] PreLoginReply()
        {
            // options VERSION (14.0.4000), ENCRYPTION (not supported), INSTOPT (ok), MARS (off); 4 * 5 + 1 header bytes
            return new byte[]
            {
                0x00, 0, 21, 0, 6,
                0x01, 0, 27, 0, 1,
                0x02, 0, 28, 0, 1,
                0x04, 0, 29, 0, 1,
                0xFF,
                14, 0, 0x0F, 0xA0, 0, 0,
                0x02,
                0x00,
                0x00
            };
        }

        /// <summary>
        /// The LOGIN7 message is never read, so any user name, password and database are accepted,
        /// and only a collation ENVCHANGE comes before the LOGINACK. SQL Server checks the login
        /// and also reports database, language and packet-size changes.
        /// </summary>
        private static byte[] LoginReply()
        {
            MemoryStream tokens = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(tokens);
            writer.Write((byte)0xE3); // ENVCHANGE: collation
            writer.Write((ushort)8);
            writer.Write((byte)7);
            writer.Write((byte)COLLATION.Length);
            writer.Write(COLLATION);
            writer.Write((byte)0);
            byte[] name = Encoding.Unicode.GetBytes(SERVER_NAME);
            writer.Write((byte)0xAD); // LOGINACK: interface, TDS 7.4, program name, version 14.0.4000
            writer.Write((ushort)(1 + 4 + 1 + name.Length + 4));
            writer.Write((byte)1);
            writer.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            writer.Write((byte)SERVER_NAME.Length);
            writer.Write(name);
            writer.Write(new byte[] { 14, 0, 0x0F, 0xA0 });
            WriteDone(writer, 0xFD, 0);
            return tokens.ToArray();
        }

        private byte[] RpcReply(byte[] message)
        {
            int pos = BitConverter.ToInt32(message, 0); // skip ALL_HEADERS
            int nameLength = BitConverter.ToUInt16(message, pos);
            string procedure = nameLength == 0xFFFF ? "#" + BitConverter.ToUInt16(message, pos + 2) : Encoding.Unicode.GetString(message, pos + 2, nameLength * 2);
            pos += 2 + (nameLength == 0xFFFF ? 2 : nameLength * 2) + 2;

            MemoryStream tokens = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(tokens);
            if (!string.Equals(procedure, PROCEDURE, StringComparison.OrdinalIgnoreCase))
            {
                WriteError(writer, 2812, string.Format("Could not find stored procedure '{0}'.", procedure));
                WriteDone(writer, 0xFE, 0x0002);
                return tokens.ToArray();
            }
            writer.Write((byte)0x79); // RETURNSTATUS
            writer.Write(0);
            for (ushort ordinal = 0; pos < message.Length; ordinal++)
            {
                string parameter = Encoding.Unicode.GetString(message, pos + 1, message[pos] * 2);
                pos += 1 + message[pos] * 2;
                bool output = (message[pos++] & 0x01) != 0;
                byte type = message[pos++];
                int maxLength;
                if (type == TYPE_BIGVARCHAR)
                {
                    maxLength = BitConverter.ToUInt16(message, pos);
                    int valueLength = BitConverter.ToUInt16(message, pos + 7);
                    pos += 9 + (valueLength == 0xFFFF ? 0 : valueLength);
                }
                else if (type == TYPE_DATETIMEN)
                {
                    maxLength = message[pos];
                    pos += 2 + message[pos + 1];
                }
                else
                {
                    throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
                }
                string value;
                // Any parameter whose name, less its @, has no entry in the settings file fails
                // the whole call with error 8145, where SQL Server checks parameters against the
                // procedure's declaration.
                if (!_settings.TryGetValue(parameter.TrimStart('@'), out value))
                {
                    tokens.SetLength(0);
                    WriteError(writer, 8145, string.Format("{0} is not a parameter for procedure {1}.", parameter, PROCEDURE));
                    WriteDone(writer, 0xFE, 0x0002);
                    return tokens.ToArray();
                }
                if (output)
                {
                    WriteReturnValue(writer, ordinal, parameter, type, maxLength, value);
                }
            }
            WriteDone(writer, 0xFE, 0);
            return tokens.ToArray();
        }

        private static void WriteReturnValue(BinaryWriter writer, ushort ordinal, string parameter, byte type, int maxLength, string value)
        {
            writer.Write((byte)0xAC); // RETURNVALUE
            writer.Write(ordinal);
            writer.Write((byte)parameter.Length);
            writer.Write(Encoding.Unicode.GetBytes(parameter));
            writer.Write((byte)0x01); // output parameter
            writer.Write(0); // user type
            writer.Write((ushort)0x0001); // nullable
            writer.Write(type);
            if (type == TYPE_BIGVARCHAR)
            {
                byte[] bytes = VARCHAR_ENCODING.GetBytes(value);
                int length = Math.Min(bytes.Length, maxLength);
                writer.Write((ushort)maxLength);
                writer.Write(COLLATION);
                writer.Write((ushort)length);
                writer.Write(bytes, 0, length);
            }
            else
            {
                DateTime date = DateTime.Parse(value, CultureInfo.InvariantCulture);
                writer.Write((byte)8);
                writer.Write((byte)8);
                writer.Write((date.Date - new DateTime(1900, 1, 1)).Days);
                writer.Write((int)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3));
            }
        }

        private static void WriteError(BinaryWriter writer, int number, string text)
        {
            byte[] textBytes = Encoding.Unicode.GetBytes(text);
            byte[] server = Encoding.Unicode.GetBytes(SERVER_NAME);
            writer.Write((byte)0xAA); // ERROR
            writer.Write((ushort)(4 + 1 + 1 + 2 + textBytes.Length + 1 + server.Length + 1 + 4));
            writer.Write(number);
            writer.Write((byte)1); // state
            writer.Write((byte)16); // class
            writer.Write((ushort)text.Length);
            writer.Write(textBytes);
            writer.Write((byte)SERVER_NAME.Length);
            writer.Write(server);
            writer.Write((byte)0); // procedure name
            writer.Write(1); // line number
        }

        private static void WriteDone(BinaryWriter writer, byte token, ushort status)
        {
            writer.Write(token);
            writer.Write(status);
            writer.Write((ushort)0x00E0); // current command
            writer.Write(0L); // row count
        }

        private bool ReadMessage(out byte type, out byte[] message)
        {
            MemoryStream data = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            message = null;
            do
            {
                if (!ReadFully(header, header.Length))
                {
                    return false;
                }
                type = header[0];
                byte[] body = new byte[(header[2] << 8 | header[3]) - header.Length];
                if (!ReadFully(body, body.Length))
                {
                    return false;
                }
                data.Write(body, 0, body.Length);
            }
            while ((header[1] & 0x01) == 0);
            message = data.ToArray();
            return true;
        }

        private bool ReadFully(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = _stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        private void Send(byte[] payload)
        {
            // one reply packet (status: end of message); the replies here stay far below the 4096-byte login packet size
            int length = payload.Length + 8;
            byte[] packet = new byte[length];
            packet[0] = PACKET_REPLY;
            packet[1] = 0x01;
            packet[2] = (byte)(length >> 8);
            packet[3] = (byte)length;
            // The SPID bytes stay zero, whereas SQL Server puts the session's process id there.
            packet[6] = ++_packetId;
            Buffer.BlockCopy(payload, 0, packet, 8, payload.Length);
            _stream.Write(packet, 0, length);
        }
    }
}
