// A stand-in for SQL Server, which can't be had here. It listens on 127.0.0.1:1433, speaks as
// much TDS as Mono's SqlClient uses for this site (pre-login without encryption, a login that
// takes any user and sign-in token unchecked, SQL batches and sp_executesql calls) and hands each
// statement with its parameters to SQLite, one database file per database name. A database that
// does not exist yet is made from the script of the same name in the schema folder.
//
//   dotnet SqlServer.dll <data folder> <schema folder>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
	public static class Program
	{
		public static string DataFolder, SchemaFolder;
		private static readonly object creating = new object();

		public static void Main(string[] args)
		{
			DataFolder = Path.GetFullPath(args[0]);
			SchemaFolder = Path.GetFullPath(args[1]);
			Directory.CreateDirectory(DataFolder);
			var listener = new TcpListener(IPAddress.Loopback, 1433);
			listener.Start();
			Console.WriteLine("SQL Server stand-in on 127.0.0.1:1433, databases in " + DataFolder);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				new Thread(() => new Connection(client).Serve()) { IsBackground = true }.Start();
			}
		}

		// opens the named database, making it from its script the first time
		public static SqliteConnection Open(string name)
		{
			string file = Path.Combine(DataFolder, name + ".db");
			lock (creating)
			{
				bool isNew = !File.Exists(file);
				var db = new SqliteConnection("Data Source=" + file);
				db.Open();
				if (isNew)
				{
					using var cmd = db.CreateCommand();
					cmd.CommandText = File.ReadAllText(Path.Combine(SchemaFolder, name + ".sql"));
					cmd.ExecuteNonQuery();
				}
				return db;
			}
		}
	}

	/// <summary>One client connection: reads its messages and answers each.</summary>
	public class Connection
	{
		private const byte Batch = 1, Rpc = 3, Attention = 6, Reply = 4, PreLogin = 0x12, Login = 0x10;
		private readonly TcpClient client;
		private readonly Stream stream;
		private int packetSize = 4096;
		private SqliteConnection db;

		public Connection(TcpClient client)
		{
			this.client = client;
			stream = client.GetStream();
		}

		public void Serve()
		{
			try
			{
				while (true)
				{
					byte[] message = Read(out byte type);
					if (message == null) break;
					if (type == PreLogin) Send(PreLoginAnswer());
					else if (type == Login) Send(LoginAnswer(message));
					else if (type == Batch) Send(Execute(Text(message, Skip(message)), new List<KeyValuePair<string, object>>(), false));
					else if (type == Rpc) Send(Call(message));
					else if (type == Attention) Send(new Tokens().Done(0xFD, 0x20, 0).ToArray());
				}
			}
			catch (Exception)
			{
				// a client that went away or sent what this stand-in can't read: only its connection ends
			}
			finally
			{
				db?.Dispose();
				client.Close();
			}
		}

		// a whole message, put together from its packets; null when the client has gone
		private byte[] Read(out byte type)
		{
			var message = new MemoryStream();
			type = 0;
			while (true)
			{
				byte[] header = ReadExactly(8);
				if (header == null) return null;
				type = header[0];
				message.Write(ReadExactly(((header[2] << 8) | header[3]) - 8));
				if ((header[1] & 0x01) != 0) return message.ToArray();
			}
		}

		private byte[] ReadExactly(int count)
		{
			byte[] buffer = new byte[count];
			for (int done = 0; done < count;)
			{
				int n = stream.Read(buffer, done, count - done);
				if (n == 0) return null;
				done += n;
			}
			return buffer;
		}

		// sends the answer in packets no larger than the client asked for
		private void Send(byte[] data)
		{
			int room = packetSize - 8;
			for (int at = 0, id = 1; at < data.Length; at += room, id++)
			{
				int n = Math.Min(room, data.Length - at);
				byte[] header = { Reply, (byte)(at + n >= data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id, 0 };
				stream.Write(header);
				stream.Write(data, at, n);
			}
		}

		// VERSION and ENCRYPTION (not supported), then the terminator
		private static byte[] PreLoginAnswer()
		{
			return new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 2 };
		}

		// takes any login, opens the database it names and answers with its environment
		private byte[] LoginAnswer(byte[] login)
		{
			packetSize = Math.Clamp(BitConverter.ToInt32(login, 8), 512, 32767);
			string database = Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, 68), 2 * BitConverter.ToUInt16(login, 70));
			db = Program.Open(database);
			var t = new Tokens();
			t.Token(0xE3, b => { b.Write((byte)1); b.BVarChar(database); b.BVarChar(""); });
			t.Token(0xE3, b => { b.Write((byte)7); b.Write((byte)5); b.Write(Tokens.Collation); b.Write((byte)0); });
			t.Token(0xE3, b => { b.Write((byte)4); b.BVarChar(packetSize.ToString()); b.BVarChar(packetSize.ToString()); });
			t.Token(0xAD, b => { b.Write((byte)1); b.Write(new byte[] { 0x74, 0, 0, 4 }); b.BVarChar("SQL Server stand-in"); b.Write(new byte[] { 15, 0, 0x07, 0xD0 }); });
			return t.Done(0xFD, 0, 0).ToArray();
		}

		// the length of the ALL_HEADERS that open a batch or a call
		private static int Skip(byte[] message) => BitConverter.ToInt32(message, 0);

		private static string Text(byte[] message, int at) => Encoding.Unicode.GetString(message, at, message.Length - at);

		// a call of sp_executesql: the statement, the parameter declarations, then each value
		private byte[] Call(byte[] message)
		{
			var r = new BinaryReader(new MemoryStream(message));
			r.BaseStream.Position = Skip(message);
			int nameLength = r.ReadUInt16();
			if (nameLength == 0xFFFF) r.ReadUInt16();
			else r.ReadBytes(2 * nameLength);
			r.ReadUInt16();
			var values = new List<KeyValuePair<string, object>>();
			try
			{
				while (r.BaseStream.Position < message.Length)
				{
					string name = Encoding.Unicode.GetString(r.ReadBytes(2 * r.ReadByte()));
					r.ReadByte();
					values.Add(new KeyValuePair<string, object>(name, Value(r)));
				}
			}
			catch (NotSupportedException e)
			{
				return new Tokens().Error(e.Message).Done(0xFD, 0x02, 0).ToArray();
			}
			return Execute((string)values[0].Value, values.Skip(2).ToList(), true);
		}

		// one parameter value: its TYPE_INFO, then the value itself
		private static object Value(BinaryReader r)
		{
			byte type = r.ReadByte();
			switch (type)
			{
				case 0xE7: case 0xEF: case 0xA7: case 0xAF:
					bool unicode = type == 0xE7 || type == 0xEF;
					if (r.ReadUInt16() == 0xFFFF) throw new NotSupportedException("parameters of (max) size are not supported");
					r.ReadBytes(5);
					int length = r.ReadUInt16();
					if (length == 0xFFFF) return null;
					byte[] text = r.ReadBytes(length);
					return unicode ? Encoding.Unicode.GetString(text) : Encoding.Latin1.GetString(text);
				case 0x26: case 0x68: case 0x6D:
					r.ReadByte();
					int size = r.ReadByte();
					if (size == 0) return null;
					if (type == 0x6D) return size == 4 ? r.ReadSingle() : r.ReadDouble();
					return size == 1 ? r.ReadByte() : size == 2 ? r.ReadInt16() : size == 4 ? r.ReadInt32() : r.ReadInt64();
				default:
					throw new NotSupportedException("parameters of type 0x" + type.ToString("X2") + " are not supported");
			}
		}

		// runs the statement on SQLite: each result set, then the rows it changed; an SQLite
		// error goes back as an error
		private byte[] Execute(string sql, List<KeyValuePair<string, object>> values, bool rpc)
		{
			var t = new Tokens();
			byte done = rpc ? (byte)0xFF : (byte)0xFD;
			try
			{
				using var cmd = db.CreateCommand();
				cmd.CommandText = sql;
				foreach (var v in values) cmd.Parameters.AddWithValue(v.Key, v.Value ?? DBNull.Value);
				using var reader = cmd.ExecuteReader();
				bool sets = false;
				do
				{
					if (reader.FieldCount == 0) continue;
					t.Done(done, 0x11, t.Rows(reader));
					sets = true;
				} while (reader.NextResult());
				if (!sets) t.Done(done, 0x11, reader.RecordsAffected);
			}
			catch (SqliteException e)
			{
				t.Error(e.Message).Done(done, 0x03, 0);
			}
			if (!rpc) return t.Final().ToArray();
			t.Write((byte)0x79);
			t.Write(0);
			return t.Done(0xFE, 0, 0).ToArray();
		}
	}

	/// <summary>A stream of TDS tokens, written little-endian as TDS wants them.</summary>
	public class Tokens : BinaryWriter
	{
		public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		private long lastDone = -1;

		public Tokens() : base(new MemoryStream()) { }

		public byte[] ToArray() => ((MemoryStream)BaseStream).ToArray();

		public void BVarChar(string s)
		{
			Write((byte)s.Length);
			Write(Encoding.Unicode.GetBytes(s));
		}

		// a token with its length first
		public void Token(byte token, Action<Tokens> body)
		{
			var inner = new Tokens();
			body(inner);
			byte[] bytes = inner.ToArray();
			Write(token);
			Write((ushort)bytes.Length);
			Write(bytes);
		}

		public Tokens Done(byte token, ushort status, long count)
		{
			lastDone = BaseStream.Position;
			Write(token);
			Write(status);
			Write((ushort)0);
			Write(count);
			return this;
		}

		// clears the "more" bit of the last DONE, so that the client stops reading there
		public Tokens Final()
		{
			((MemoryStream)BaseStream).GetBuffer()[lastDone + 1] &= 0xFE;
			return this;
		}

		public Tokens Error(string message)
		{
			Token(0xAA, b =>
			{
				b.Write(50000);
				b.Write((byte)1);
				b.Write((byte)16);
				b.Write((ushort)message.Length);
				b.Write(Encoding.Unicode.GetBytes(message));
				b.BVarChar("SQL Server stand-in");
				b.BVarChar("");
				b.Write(1);
			});
			return this;
		}

		// COLMETADATA with types taken from the values (integers as INT, or BIGINT when one is
		// too large, reals as FLOAT, the rest as NVARCHAR), then a ROW for each row; returns the
		// number of rows
		public int Rows(SqliteDataReader reader)
		{
			var rows = new List<object[]>();
			while (reader.Read())
			{
				object[] row = new object[reader.FieldCount];
				reader.GetValues(row);
				rows.Add(row);
			}
			char[] kinds = new char[reader.FieldCount];
			Write((byte)0x81);
			Write((ushort)kinds.Length);
			for (int i = 0; i < kinds.Length; i++)
			{
				var seen = rows.Select(row => row[i]).Where(v => v != DBNull.Value).ToList();
				string declared = (reader.GetDataTypeName(i) ?? "").ToUpperInvariant();
				if (seen.Count == 0) kinds[i] = declared.Contains("INT") ? 'i' : declared.Contains("REAL") ? 'f' : 's';
				else if (seen.All(v => v is long)) kinds[i] = seen.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? 'i' : 'l';
				else if (seen.All(v => v is long || v is double)) kinds[i] = 'f';
				else kinds[i] = 's';
				Write(0);
				Write((ushort)1);
				if (kinds[i] == 's')
				{
					Write((byte)0xE7);
					Write((ushort)8000);
					Write(Collation);
				}
				else
				{
					Write(kinds[i] == 'f' ? (byte)0x6D : (byte)0x26);
					Write(kinds[i] == 'i' ? (byte)4 : (byte)8);
				}
				BVarChar(reader.GetName(i));
			}
			foreach (object[] row in rows)
			{
				Write((byte)0xD1);
				for (int i = 0; i < row.Length; i++)
				{
					object v = row[i];
					if (kinds[i] == 's')
					{
						if (v == DBNull.Value) { Write((ushort)0xFFFF); continue; }
						byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
						Write((ushort)text.Length);
						Write(text);
					}
					else if (v == DBNull.Value) Write((byte)0);
					else if (kinds[i] == 'f') { Write((byte)8); Write(Convert.ToDouble(v)); }
					else if (kinds[i] == 'i') { Write((byte)4); Write((int)(long)v); }
					else { Write((byte)8); Write((long)v); }
				}
			}
			return rows.Count;
		}
	}
}
