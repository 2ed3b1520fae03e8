// Stands for Microsoft SQL Server: a TDS 7.4 server on 127.0.0.1 (port: first argument or INSIGHT_SQL_PORT, default 11433)
// that hands every request to MariaDB (127.0.0.1:INSIGHT_DB_PORT, default 3307) through MySqlConnector, one session per client.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MySqlConnector;

static class Program
{
	static void Main(string[] args)
	{
		string env(string n, string d) => Environment.GetEnvironmentVariable(n) is { Length: > 0 } v ? v : d;
		int port = int.Parse(args.Length > 0 ? args[0] : env("INSIGHT_SQL_PORT", "11433"));
		string cs = $"Server=127.0.0.1;Port={env("INSIGHT_DB_PORT", "3307")};User ID=insight;Password=insight;Pooling=False;AllowUserVariables=True;GuidFormat=None;ConvertZeroDateTime=True;CharacterSet=utf8mb4";
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine($"listening on 127.0.0.1:{port}");
		while (true)
		{
			var client = listener.AcceptTcpClient();
			new Thread(() => new Session(client, cs).Run()) { IsBackground = true }.Start();
		}
	}
}

// A column or parameter type as TDS carries it: T is the TDS type byte, Len the size (chars for strings, -1 for max).
record struct Ty(byte T, int Len, byte Prec = 0, byte Scale = 0);

class Param { public string Name; public bool Out; public Ty Ty; public object Value; }

class Session
{
	static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
	static readonly DateTime Epoch = new DateTime(1900, 1, 1);
	static readonly byte[] Nullable = { 0x26, 0x68, 0x6D, 0x6F };
	static bool Fixed(byte t) => t is 0x30 or 0x32 or 0x34 or 0x38 or 0x3B or 0x3D or 0x3E or 0x7F;
	readonly TcpClient client;
	readonly NetworkStream net;
	readonly MySqlConnection db;
	int packetSize = 4096;
	long tranId;

	public Session(TcpClient c, string cs) { client = c; net = c.GetStream(); db = new MySqlConnection(cs); }

	public void Run()
	{
		try
		{
			while (Receive(out byte type) is { } msg)
			{
				var w = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
				try
				{
					switch (type)
					{
						case 18: Prelogin(w); break;
						case 16: Login(msg, w); break;
						case 1: Batch(msg, w); break;
						case 3: Rpc(msg, w); break;
						case 14: Transaction(msg, w); break;
						case 6: Done(w, 0xFD, 0x20, 0, 0); break;
					}
				}
				catch (Exception e)
				{
					var m = e as MySqlException;
					Console.WriteLine(e.Message);
					// Error numbers here are MariaDB's own, or 50000 for other exceptions, with
					// severity always 16, rather than the numbers SQL Server would raise for the
					// same failure.
					Error(w, m != null ? m.Number : 50000, e.Message);
					Done(w, 0xFD, 2, 0, 0);
				}
				Send(((MemoryStream)w.BaseStream).ToArray());
			}
		}
		catch (Exception e) { Console.WriteLine(e); }
		finally { db.Dispose(); client.Dispose(); }
	}

	byte[] Receive(out byte type)
	{
		var ms = new MemoryStream();
		var h = new byte[8];
		type = 0;
		do
		{
			if (!ReadFull(h)) return null;
			type = h[0];
			var body = new byte[((h[2] << 8) | h[3]) - 8];
			if (!ReadFull(body)) return null;
			ms.Write(body);
		} while ((h[1] & 1) == 0);
		return ms.ToArray();
	}

	bool ReadFull(byte[] b)
	{
		for (int n = 0, r; n < b.Length; n += r)
			if ((r = net.Read(b, n, b.Length - n)) == 0) return false;
		return true;
	}

	void Send(byte[] data)
	{
		int max = packetSize - 8, id = 1;
		for (int off = 0; off < data.Length || off == 0; off += max)
		{
			int n = Math.Min(max, data.Length - off);
			bool last = off + n >= data.Length;
			net.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id++, 0 });
			net.Write(data, off, n);
			if (last) break;
		}
	}

	void Prelogin(BinaryWriter w)
	{
		// VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS; option headers are 5 bytes each, then 0xFF.
		byte[][] opts = { new byte[] { 11, 0, 0x0B, 0xB8, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, Array.Empty<byte>(), new byte[] { 0 } };
		int off = opts.Length * 5 + 1;
		for (int i = 0; i < opts.Length; i++)
		{
			w.Write((byte)i); w.Write((byte)(off >> 8)); w.Write((byte)off); w.Write((byte)0); w.Write((byte)opts[i].Length);
			off += opts[i].Length;
		}
		w.Write((byte)0xFF);
		foreach (var o in opts) w.Write(o);
	}

	/// <summary>
	/// User name and password in the login record are never read, so any login succeeds here,
	/// whereas SQL Server checks the credentials; only the packet size and the initial catalog are
	/// taken.
	/// </summary>
	void Login(byte[] m, BinaryWriter w)
	{
		packetSize = Math.Clamp(BitConverter.ToInt32(m, 8), 512, 32767);
		string catalog = Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, 68), BitConverter.ToUInt16(m, 70) * 2);
		db.Open();
		if (catalog.Length > 0) Exec("USE `" + catalog.Replace("`", "``") + "`");
		EnvChange(w, 1, Str(catalog), Str("master"));
		EnvChange(w, 7, Collation, Array.Empty<byte>());
		var ack = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
		ack.Write((byte)1); ack.Write(new byte[] { 0x74, 0, 0, 4 }); BVar(ack, "Microsoft SQL Server"); ack.Write(new byte[] { 11, 0, 0x0B, 0xB8 });
		Token(w, 0xAD, ack);
		EnvChange(w, 4, Str(packetSize.ToString()), Str("4096"));
		Done(w, 0xFD, 0, 0, 0);
	}

	static byte[] Str(string s) => Encoding.Unicode.GetBytes(s);

	void EnvChange(BinaryWriter w, byte type, byte[] now, byte[] old)
	{
		bool str = type == 1 || type == 4;
		var t = new BinaryWriter(new MemoryStream());
		t.Write(type);
		t.Write((byte)(str ? now.Length / 2 : now.Length)); t.Write(now);
		t.Write((byte)(str ? old.Length / 2 : old.Length)); t.Write(old);
		Token(w, 0xE3, t);
	}

	static void Token(BinaryWriter w, byte token, BinaryWriter body)
	{
		var b = ((MemoryStream)body.BaseStream).ToArray();
		w.Write(token); w.Write((ushort)b.Length); w.Write(b);
	}

	static void BVar(BinaryWriter w, string s) { w.Write((byte)s.Length); w.Write(Str(s)); }

	static void Done(BinaryWriter w, byte token, ushort status, ushort cmd, long count)
	{
		w.Write(token); w.Write(status); w.Write(cmd); w.Write(count);
	}

	static void Error(BinaryWriter w, int number, string msg)
	{
		var t = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
		t.Write(number); t.Write((byte)1); t.Write((byte)16);
		t.Write((ushort)msg.Length); t.Write(Str(msg));
		BVar(t, "insight"); BVar(t, ""); t.Write(1);
		Token(w, 0xAA, t);
	}

	int Exec(string sql) { using var c = new MySqlCommand(sql, db); return c.ExecuteNonQuery(); }

	// The few T-SQL spellings the code uses: [db].[dbo].[t] -> `db`.`t`, dbo.t -> t, [name] -> `name`, varchar(max) -> LONGTEXT, GETDATE() -> NOW().
	static string Translate(string sql)
	{
		sql = Regex.Replace(sql, @"\.\[?dbo\]?\.", ".", RegexOptions.IgnoreCase);
		sql = Regex.Replace(sql, @"(?<![\w\].`])\[?dbo\]?\.(?=[\w\[])", "", RegexOptions.IgnoreCase);
		sql = Regex.Replace(sql, @"\[((?:[^\]]|\]\])*)\]", m => "`" + m.Groups[1].Value.Replace("]]", "]").Replace("`", "``") + "`");
		// GetSchema("Columns") runs sys.sp_columns_managed catalog, owner, table, column: answered from information_schema,
		// with text columns named as the NVARCHAR they are sent as, and the owner dbo taken as the current database.
		sql = Regex.Replace(sql, @"^\s*EXEC\s+sys\.sp_columns_managed\s+N?(@\w+|'[^']*'|NULL)\s*,\s*N?(@\w+|'[^']*'|NULL)\s*,\s*N?(@\w+|'[^']*'|NULL)\s*,\s*N?(@\w+|'[^']*'|NULL).*$", m =>
			"DROP TEMPORARY TABLE IF EXISTS _cols; CREATE TEMPORARY TABLE _cols (TABLE_CATALOG VARCHAR(64), TABLE_SCHEMA VARCHAR(64), TABLE_NAME VARCHAR(64), COLUMN_NAME VARCHAR(64), ORDINAL_POSITION INT, COLUMN_DEFAULT TEXT, IS_NULLABLE VARCHAR(3), DATA_TYPE VARCHAR(64), CHARACTER_MAXIMUM_LENGTH INT, CHARACTER_OCTET_LENGTH INT, NUMERIC_PRECISION TINYINT UNSIGNED, NUMERIC_PRECISION_RADIX SMALLINT, NUMERIC_SCALE INT, DATETIME_PRECISION SMALLINT, CHARACTER_SET_NAME VARCHAR(64)) " +
			$"SELECT c.TABLE_SCHEMA TABLE_CATALOG, c.TABLE_SCHEMA, c.TABLE_NAME, c.COLUMN_NAME, c.ORDINAL_POSITION, c.COLUMN_DEFAULT, c.IS_NULLABLE, CASE WHEN c.DATA_TYPE IN ('varchar', 'char') THEN CONCAT('n', c.DATA_TYPE) WHEN c.DATA_TYPE LIKE '%text' THEN 'nvarchar' ELSE c.DATA_TYPE END DATA_TYPE, IF(c.DATA_TYPE LIKE '%text', -1, LEAST(c.CHARACTER_MAXIMUM_LENGTH, 2147483647)) CHARACTER_MAXIMUM_LENGTH, LEAST(c.CHARACTER_OCTET_LENGTH, 2147483647) CHARACTER_OCTET_LENGTH, c.NUMERIC_PRECISION, IF(c.NUMERIC_PRECISION IS NULL, NULL, 10) NUMERIC_PRECISION_RADIX, c.NUMERIC_SCALE, c.DATETIME_PRECISION, c.CHARACTER_SET_NAME FROM information_schema.COLUMNS c WHERE c.TABLE_SCHEMA = IFNULL(NULLIF({m.Groups[2]}, 'dbo'), IFNULL({m.Groups[1]}, DATABASE())) AND c.TABLE_NAME = IFNULL({m.Groups[3]}, c.TABLE_NAME) AND c.COLUMN_NAME = IFNULL({m.Groups[4]}, c.COLUMN_NAME); SELECT * FROM _cols", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		// INFORMATION_SCHEMA.TABLES lists the current database's tables only, as on SQL Server.
		sql = Regex.Replace(sql, @"\bINFORMATION_SCHEMA\.TABLES\b", "(SELECT TABLE_SCHEMA TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE()) t_", RegexOptions.IgnoreCase);
		sql = Regex.Replace(sql, @"\bn?varchar\s*\(\s*max\s*\)", "LONGTEXT", RegexOptions.IgnoreCase);
		return Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "NOW()", RegexOptions.IgnoreCase);
	}

	void Batch(byte[] m, BinaryWriter w)
	{
		int h = BitConverter.ToInt32(m, 0);
		using var c = new MySqlCommand(Translate(Encoding.Unicode.GetString(m, h, m.Length - h)), db);
		long n = Results(c, w, 0xFD);
		Done(w, 0xFD, (ushort)(n >= 0 ? 0x10 : 0), 0xC3, Math.Max(n, 0));
	}

	// Streams every result set of the command as COLMETADATA, ROW..., DONE(MORE|COUNT); returns the rows affected.
	long Results(MySqlCommand c, BinaryWriter w, byte done)
	{
		using var r = c.ExecuteReader();
		do
		{
			if (r.FieldCount == 0) continue;
			var schema = r.GetColumnSchema();
			var types = schema.Select(ColumnType).ToArray();
			// NOT NULL columns of fixed size go as the fixed-length types, as SqlClient expects.
			for (int i = 0; i < types.Length; i++)
				if (schema[i].AllowDBNull == false && Array.IndexOf(Nullable, types[i].T) >= 0)
					types[i].T = types[i].T == 0x26 ? (byte)(types[i].Len == 1 ? 0x30 : types[i].Len == 2 ? 0x34 : types[i].Len == 4 ? 0x38 : 0x7F)
						: types[i].T == 0x68 ? (byte)0x32 : types[i].T == 0x6F ? (byte)0x3D : (byte)(types[i].Len == 4 ? 0x3B : 0x3E);
			w.Write((byte)0x81); w.Write((ushort)types.Length);
			for (int i = 0; i < types.Length; i++)
			{
				w.Write(0); w.Write((ushort)(schema[i].AllowDBNull == false ? 0 : 1)); TypeInfo(w, types[i]); BVar(w, r.GetName(i));
			}
			long rows = 0;
			while (r.Read())
			{
				w.Write((byte)0xD1);
				for (int i = 0; i < types.Length; i++) Value(w, types[i], r.IsDBNull(i) ? null : r.GetValue(i));
				rows++;
			}
			Done(w, done, 0x11, 0xC1, rows);
		} while (r.NextResult());
		return r.RecordsAffected;
	}

	static Ty ColumnType(System.Data.Common.DbColumn c)
	{
		var t = c.DataType;
		if (t == typeof(bool)) return new Ty(0x68, 1);
		if (t == typeof(byte)) return new Ty(0x26, 1);
		if (t == typeof(sbyte) || t == typeof(short)) return new Ty(0x26, 2);
		if (t == typeof(ushort) || t == typeof(int)) return new Ty(0x26, 4);
		if (t == typeof(uint) || t == typeof(long) || t == typeof(ulong)) return new Ty(0x26, 8);
		if (t == typeof(float)) return new Ty(0x6D, 4);
		if (t == typeof(double)) return new Ty(0x6D, 8);
		if (t == typeof(decimal)) return new Ty(0x6A, 17, (byte)Math.Clamp(c.NumericPrecision ?? 38, 1, 38), (byte)Math.Min(c.NumericScale ?? 0, 38));
		if (t == typeof(DateTime)) return new Ty(0x6F, 8);
		int size = c.ColumnSize is int s && s > 0 ? s : -1;
		if (t == typeof(byte[])) return new Ty(0xA5, size > 8000 ? -1 : size);
		return new Ty(0xE7, size > 4000 ? -1 : size);
	}

	static void TypeInfo(BinaryWriter w, Ty t)
	{
		w.Write(t.T);
		if (t.T == 0x6A) { w.Write((byte)17); w.Write(t.Prec); w.Write(t.Scale); }
		else if (t.T == 0xE7) { w.Write((ushort)(t.Len < 0 ? 0xFFFF : t.Len * 2)); w.Write(Collation); }
		else if (t.T == 0xA5) w.Write((ushort)(t.Len < 0 ? 0xFFFF : t.Len));
		else if (!Fixed(t.T)) w.Write((byte)t.Len);
	}

	static void Len(BinaryWriter w, Ty t, int n) { if (!Fixed(t.T)) w.Write((byte)n); }

	static void Value(BinaryWriter w, Ty t, object v)
	{
		if (v == null || v is DBNull)
		{
			if (t.T == 0xE7 || t.T == 0xA5) { if (t.Len < 0) w.Write(ulong.MaxValue); else w.Write(ushort.MaxValue); }
			else w.Write((byte)0);
			return;
		}
		var ci = CultureInfo.InvariantCulture;
		switch (t.T)
		{
			case 0x26: case 0x30: case 0x34: case 0x38: case 0x7F:
				Len(w, t, t.Len);
				w.Write(BitConverter.GetBytes(Convert.ToInt64(v, ci)), 0, t.Len);
				break;
			case 0x68: case 0x32: Len(w, t, 1); w.Write(Convert.ToBoolean(v, ci)); break;
			case 0x6D: case 0x3B: case 0x3E:
				Len(w, t, t.Len);
				if (t.Len == 4) w.Write(Convert.ToSingle(v, ci)); else w.Write(Convert.ToDouble(v, ci));
				break;
			case 0x6F: case 0x3D:
				var d = Convert.ToDateTime(v, ci);
				Len(w, t, 8); w.Write((d.Date - Epoch).Days);
				w.Write((uint)Math.Min(Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond), 300 * 86400 - 1));
				break;
			case 0x6A:
				var m = Math.Round(Convert.ToDecimal(v, ci), t.Scale);
				var bits = decimal.GetBits(m);
				var n = ((BigInteger)(uint)bits[2] << 64 | (BigInteger)(uint)bits[1] << 32 | (uint)bits[0]) * BigInteger.Pow(10, t.Scale - ((bits[3] >> 16) & 0xFF));
				var b = new byte[16];
				n.ToByteArray(true).CopyTo(b, 0);
				w.Write((byte)17); w.Write((byte)(m < 0 ? 0 : 1)); w.Write(b);
				break;
			case 0x24: w.Write((byte)16); w.Write(Guid.Parse(v.ToString()).ToByteArray()); break;
			default:
				var data = t.T == 0xA5 ? (byte[])v : Str(v is byte[] u ? Encoding.UTF8.GetString(u) : v is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss", ci) : Convert.ToString(v, ci));
				if (t.Len >= 0) { w.Write((ushort)data.Length); w.Write(data); break; }
				w.Write((ulong)data.Length);
				if (data.Length > 0) { w.Write(data.Length); w.Write(data); }
				w.Write(0);
				break;
		}
	}

	void Rpc(byte[] m, BinaryWriter w)
	{
		var r = new BinaryReader(new MemoryStream(m), Encoding.Unicode);
		r.BaseStream.Position = r.ReadInt32();
		int len = r.ReadUInt16();
		// Of the procedures sent by ID, only 10 is recognised, as sp_executesql; any other ID
		// gives the name "?", unlike SQL Server, which also runs its other special procedures by
		// ID.
		string proc = len == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "?") : Encoding.Unicode.GetString(r.ReadBytes(len * 2));
		r.ReadUInt16();
		var ps = new List<Param>();
		while (r.BaseStream.Position < m.Length)
		{
			var p = new Param { Name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2)) };
			byte status = r.ReadByte();
			p.Out = (status & 1) != 0;
			p.Ty = ReadType(r, out byte raw);
			p.Value = ReadValue(r, raw, p.Ty);
			ps.Add(p);
		}
		var outs = new List<(int, Param, string)>();
		using var c = new MySqlCommand { Connection = db };
		long n;
		if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
		{
			c.CommandText = Translate((string)ps[0].Value);
			// The statement and its declaration string are skipped, and the remaining parameters
			// are bound by name; none of them is sent back as output, unlike SQL Server's
			// sp_executesql, which returns OUTPUT parameters.
			foreach (var p in ps.Skip(2)) c.Parameters.AddWithValue(p.Name, p.Value ?? DBNull.Value);
			n = Results(c, w, 0xFF);
		}
		else
		{
			var parts = proc.Split('.').Select(s => s.Trim('[', ']')).ToArray();
			string schema = parts.Length > 1 ? parts[^2].ToLowerInvariant() : db.Database, name = parts[^1];
			var decl = new List<(string Name, string Mode)>();
			bool exists = false;
			using (var q = new MySqlCommand("SELECT p.PARAMETER_NAME, p.PARAMETER_MODE FROM information_schema.ROUTINES r LEFT JOIN information_schema.PARAMETERS p ON p.SPECIFIC_SCHEMA=r.ROUTINE_SCHEMA AND p.SPECIFIC_NAME=r.ROUTINE_NAME AND p.ROUTINE_TYPE=r.ROUTINE_TYPE AND p.ORDINAL_POSITION>0 WHERE r.ROUTINE_SCHEMA=@s AND r.ROUTINE_NAME=@n AND r.ROUTINE_TYPE='PROCEDURE' ORDER BY p.ORDINAL_POSITION", db))
			{
				q.Parameters.AddWithValue("@s", schema); q.Parameters.AddWithValue("@n", name);
				using var qr = q.ExecuteReader();
				for (; qr.Read(); exists = true) if (!qr.IsDBNull(0)) decl.Add((qr.GetString(0), qr.GetString(1)));
			}
			var args = decl.Select((d, i) => d.Mode == "IN" ? "NULL" : "@o" + i).ToArray();
			var sets = new List<string>();
			for (int i = 0; i < ps.Count; i++)
			{
				int k = decl.FindIndex(d => d.Name.Equals(ps[i].Name.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
				// A missing procedure is left to MariaDB's own error.
				if (k < 0 && exists) throw new Exception($"Procedure or function {name} has too many arguments specified.");
				if (k < 0) continue;
				c.Parameters.AddWithValue("@p" + i, ps[i].Value ?? DBNull.Value);
				if (decl[k].Mode == "IN") args[k] = "@p" + i;
				else { sets.Add($"@o{k}=@p{i}"); if (ps[i].Out) outs.Add((i, ps[i], "@o" + k)); }
			}
			for (int i = 0; i < decl.Count; i++) if (decl[i].Mode != "IN" && !sets.Any(s => s.StartsWith($"@o{i}="))) sets.Add($"@o{i}=NULL");
			if (sets.Count > 0) { using var s = new MySqlCommand("SET " + string.Join(",", sets), db); foreach (MySqlParameter p in c.Parameters) s.Parameters.AddWithValue(p.ParameterName, p.Value); s.ExecuteNonQuery(); }
			c.CommandText = $"CALL `{schema}`.`{name}`({string.Join(",", args)})";
			n = Results(c, w, 0xFF);
		}
		// The return status is always 0 in this stub, whereas SQL Server sends the value the
		// procedure returned.
		w.Write((byte)0x79); w.Write(0);
		if (outs.Count > 0)
		{
			using var q = new MySqlCommand("SELECT " + string.Join(",", outs.Select(o => o.Item3)), db);
			using var qr = q.ExecuteReader();
			qr.Read();
			for (int i = 0; i < outs.Count; i++)
			{
				var (ord, p, _) = outs[i];
				w.Write((byte)0xAC); w.Write((ushort)ord); BVar(w, p.Name); w.Write((byte)1); w.Write(0); w.Write((ushort)1);
				TypeInfo(w, p.Ty); Value(w, p.Ty, qr.IsDBNull(i) ? null : qr.GetValue(i));
			}
		}
		Done(w, 0xFE, (ushort)(n >= 0 ? 0x10 : 0), 0xE0, Math.Max(n, 0));
	}

	// Reads a TYPE_INFO and gives the type this server answers with (strings as nvarchar, money as decimal, dates as datetime).
	static Ty ReadType(BinaryReader r, out byte t)
	{
		t = r.ReadByte();
		switch (t)
		{
			case 0x6A: case 0x6C: r.ReadByte(); return new Ty(0x6A, 17, r.ReadByte(), r.ReadByte());
			case 0x6E: r.ReadByte(); return new Ty(0x6A, 17, 19, 4);
			case 0x28: return new Ty(0x6F, 8);
			case 0x29: case 0x2A: case 0x2B: return new Ty(0x6F, 8, 0, r.ReadByte());
			case 0xE7: case 0xEF: case 0xA7: case 0xAF:
				int l = r.ReadUInt16(); r.ReadBytes(5);
				return new Ty(0xE7, l == 0xFFFF ? -1 : t >= 0xE7 ? l / 2 : l);
			case 0xA5: case 0xAD: int b = r.ReadUInt16(); return new Ty(0xA5, b == 0xFFFF ? -1 : b);
			case 0x23: case 0x63: r.ReadInt32(); r.ReadBytes(5); return new Ty(0xE7, -1);
			case 0x22: r.ReadInt32(); return new Ty(0xA5, -1);
			case 0xF1: r.ReadByte(); return new Ty(0xE7, -1);
			case 0x6F: r.ReadByte(); return new Ty(0x6F, 8);
			default: return new Ty(t, r.ReadByte());
		}
	}

	static object ReadValue(BinaryReader r, byte raw, Ty t)
	{
		byte[] d;
		if (raw == 0x23 || raw == 0x63 || raw == 0x22) { int n = r.ReadInt32(); if (n < 0) return null; d = r.ReadBytes(n); }
		else if (t.T == 0xE7 || t.T == 0xA5)
		{
			if (t.Len >= 0) { int n = r.ReadUInt16(); if (n == 0xFFFF) return null; d = r.ReadBytes(n); }
			else
			{
				if (r.ReadUInt64() == ulong.MaxValue) return null;
				var ms = new MemoryStream();
				for (int n; (n = r.ReadInt32()) > 0;) ms.Write(r.ReadBytes(n));
				d = ms.ToArray();
			}
		}
		else { int n = r.ReadByte(); if (n == 0) return null; d = r.ReadBytes(n); if (raw == 0x6A || raw == 0x6C) Array.Resize(ref d, 17); }
		switch (raw)
		{
			case 0x26: return d.Length == 1 ? d[0] : d.Length == 2 ? BitConverter.ToInt16(d) : d.Length == 4 ? BitConverter.ToInt32(d) : BitConverter.ToInt64(d);
			case 0x68: return d[0] != 0;
			case 0x6D: return d.Length == 4 ? BitConverter.ToSingle(d) : BitConverter.ToDouble(d);
			case 0x6E: return (d.Length == 4 ? BitConverter.ToInt32(d) : ((long)BitConverter.ToInt32(d) << 32) | BitConverter.ToUInt32(d, 4)) / 10000m;
			case 0x6A: case 0x6C:
				return new decimal(BitConverter.ToInt32(d, 1), BitConverter.ToInt32(d, 5), BitConverter.ToInt32(d, 9), d[0] == 0, t.Scale);
			case 0x6F:
				return d.Length == 4 ? Epoch.AddDays(BitConverter.ToUInt16(d)).AddMinutes(BitConverter.ToUInt16(d, 2))
					: Epoch.AddDays(BitConverter.ToInt32(d)).AddTicks((long)Math.Round(BitConverter.ToUInt32(d, 4) * (TimeSpan.TicksPerSecond / 300.0)));
			case 0x28: return DateTime.MinValue.AddDays(d[0] | d[1] << 8 | d[2] << 16);
			case 0x29: case 0x2A: case 0x2B:
				int tl = t.Scale <= 2 ? 3 : t.Scale <= 4 ? 4 : 5;
				long ticks = 0;
				for (int i = tl - 1; i >= 0; i--) ticks = ticks << 8 | d[i];
				var time = new TimeSpan(ticks * (long)Math.Pow(10, 7 - t.Scale));
				if (raw == 0x29) return time.ToString();
				return DateTime.MinValue.AddDays(d[tl] | d[tl + 1] << 8 | d[tl + 2] << 16) + time;
			case 0x24: return new Guid(d).ToString();
			case 0xA7: case 0xAF: case 0x23: return Encoding.Latin1.GetString(d);
			case 0xA5: case 0xAD: case 0x22: return d;
			default: return Encoding.Unicode.GetString(d);
		}
	}

	void Transaction(byte[] m, BinaryWriter w)
	{
		// Only request types 5, 7 and 8 act here, and the isolation level and transaction name in
		// the request are ignored; any other request type just gets a DONE.
		int type = BitConverter.ToUInt16(m, BitConverter.ToInt32(m, 0));
		var id = BitConverter.GetBytes(tranId);
		if (type == 5) { Exec("START TRANSACTION"); id = BitConverter.GetBytes(++tranId); EnvChange(w, 8, id, Array.Empty<byte>()); }
		else if (type == 7) { Exec("COMMIT"); EnvChange(w, 9, Array.Empty<byte>(), id); }
		else if (type == 8) { Exec("ROLLBACK"); EnvChange(w, 10, Array.Empty<byte>(), id); }
		Done(w, 0xFD, 0, 0, 0);
	}
}
