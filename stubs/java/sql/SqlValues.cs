// Stand-in for JDBC value mapping: ADO.NET values to Java ones (Integer, BigDecimal, Timestamp...) and back, JDBC type codes.
using System.Data;
using System.Data.Common;
using Invariant = global::System.Globalization.CultureInfo;

namespace java.sql
{
    internal static class SqlValues
    {
        internal sealed class TypedNull { internal readonly int type; internal TypedNull(int type) { this.type = type; } }

        internal static void Bind(DbParameter p, object x)
        {
            switch (x)
            {
                case null: case global::System.DBNull _: p.Value = global::System.DBNull.Value; break;
                case TypedNull n: p.Value = global::System.DBNull.Value; var dt = DbTypeOf(n.type); if (dt.HasValue) p.DbType = dt.Value; break;
                case string s: p.Value = s; break;
                case Timestamp ts: p.Value = ToDateTime(ts); p.DbType = DbType.DateTime2; break;
                case Date d: p.Value = ToDateTime(d).Date; p.DbType = DbType.Date; break;
                case Time t: p.Value = ToDateTime(t).TimeOfDay; p.DbType = DbType.Time; break;
                case java.util.Date ud: p.Value = ToDateTime(ud); p.DbType = DbType.DateTime2; break;
                case java.math.BigDecimal b:
                    string text = java.lang.Object.instancehelper_toString(b);
                    p.Value = decimal.TryParse(text, global::System.Globalization.NumberStyles.Float, Invariant.InvariantCulture, out decimal dec) ? dec : (object)double.Parse(text, Invariant.InvariantCulture);
                    break;
                case java.lang.Boolean jb: p.Value = jb.booleanValue(); break;
                case java.lang.Integer ji: p.Value = ji.intValue(); break;
                case java.lang.Long jl: p.Value = jl.longValue(); break;
                case java.lang.Short js: p.Value = js.shortValue(); break;
                case java.lang.Byte jy: p.Value = (short)(sbyte)jy.byteValue(); break;
                case java.lang.Double jd: p.Value = jd.doubleValue(); break;
                case java.lang.Float jf: p.Value = jf.floatValue(); break;
                case java.lang.Number num: p.Value = num.doubleValue(); break;
                case java.lang.Character ch: p.Value = ch.charValue().ToString(); break;
                case Blob blob: p.Value = blob.getBytes(1, (int)blob.length()); break;
                case Clob clob: p.Value = clob.getSubString(1, (int)clob.length()); break;
                case char c: p.Value = c.ToString(); break;
                case byte[] _: case bool _: case int _: case long _: case short _: case double _: case float _: case decimal _:
                case global::System.DateTime _: case global::System.TimeSpan _: case global::System.Guid _: p.Value = x; break;
                default: p.Value = java.lang.Object.instancehelper_toString(x); break;
            }
        }

        private static DbType? DbTypeOf(int t) => t switch
        {
            Types.BIT or Types.BOOLEAN => DbType.Boolean,
            Types.TINYINT or Types.SMALLINT => DbType.Int16,
            Types.INTEGER => DbType.Int32,
            Types.BIGINT => DbType.Int64,
            Types.REAL or Types.FLOAT => DbType.Single,
            Types.DOUBLE => DbType.Double,
            Types.NUMERIC or Types.DECIMAL => DbType.Decimal,
            Types.CHAR or Types.VARCHAR or Types.LONGVARCHAR or Types.NCHAR or Types.NVARCHAR or Types.LONGNVARCHAR or Types.CLOB or Types.NCLOB => DbType.String,
            Types.DATE => DbType.Date,
            Types.TIME => DbType.Time,
            Types.TIMESTAMP => DbType.DateTime2,
            Types.BINARY or Types.VARBINARY or Types.LONGVARBINARY or Types.BLOB => DbType.Binary,
            _ => null
        };

        internal static int TypeOfJava(object x) => x switch
        {
            null => Types.NULL,
            string _ => Types.VARCHAR,
            java.lang.Integer _ or int _ => Types.INTEGER,
            java.lang.Long _ or long _ => Types.BIGINT,
            java.lang.Short _ or short _ => Types.SMALLINT,
            java.lang.Double _ or double _ => Types.DOUBLE,
            java.lang.Float _ or float _ => Types.REAL,
            java.lang.Boolean _ or bool _ => Types.BOOLEAN,
            java.math.BigDecimal _ or decimal _ => Types.NUMERIC,
            Timestamp _ => Types.TIMESTAMP,
            Date _ => Types.DATE,
            Time _ => Types.TIME,
            byte[] _ => Types.VARBINARY,
            _ => Types.OTHER
        };

        internal static global::System.DateTime ToDateTime(java.util.Date d)
        {
            var local = LocalTime.ToLocal(d.getTime());
            if (d is Timestamp ts) local = local.AddTicks(-(local.Ticks % global::System.TimeSpan.TicksPerSecond)).AddTicks(ts.getNanos() / 100);
            return global::System.DateTime.SpecifyKind(local, global::System.DateTimeKind.Unspecified);
        }

        internal static long Millis(global::System.DateTime dt)
        {
            if (dt.Kind == global::System.DateTimeKind.Utc) return new global::System.DateTimeOffset(dt).ToUnixTimeMilliseconds();
            var un = global::System.DateTime.SpecifyKind(dt, global::System.DateTimeKind.Unspecified);
            return new global::System.DateTimeOffset(un, global::System.TimeZoneInfo.Local.GetUtcOffset(un)).ToUnixTimeMilliseconds();
        }

        internal static Timestamp ToTimestamp(global::System.DateTime dt)
        {
            var ts = new Timestamp(Millis(dt));
            ts.setNanos((int)(dt.Ticks % global::System.TimeSpan.TicksPerSecond) * 100);
            return ts;
        }

        internal static Date ToDate(global::System.DateTime dt) => new Date(LocalTime.ToMillis(dt.Year, dt.Month - 1, dt.Day, 0, 0, 0));
        internal static Time ToTime(global::System.TimeSpan t) => new Time(LocalTime.ToMillis(1970, 0, 1, 0, 0, 0) + (long)t.TotalMilliseconds);

        // The Java object getObject returns for a column value.
        internal static object ToJava(object v, int jdbcType)
        {
            switch (v)
            {
                case null: case global::System.DBNull _: return null;
                case string s: return s;
                case bool b: return java.lang.Boolean.valueOf(b);
                case sbyte sb: return java.lang.Integer.valueOf(sb);
                case byte by: return java.lang.Integer.valueOf(by);
                case short sh: return java.lang.Integer.valueOf(sh);
                case ushort us: return java.lang.Integer.valueOf(us);
                case int i: return java.lang.Integer.valueOf(i);
                case uint ui: return java.lang.Long.valueOf(ui);
                case long l: return java.lang.Long.valueOf(l);
                case ulong ul: return new java.math.BigDecimal(ul.ToString(Invariant.InvariantCulture));
                case float f: return java.lang.Float.valueOf(f);
                case double d: return java.lang.Double.valueOf(d);
                case decimal m: return new java.math.BigDecimal(m.ToString(Invariant.InvariantCulture));
                case global::System.DateTime dt:
                    return jdbcType == Types.DATE ? ToDate(dt) : jdbcType == Types.TIME ? ToTime(dt.TimeOfDay) : (object)ToTimestamp(dt);
                case global::System.DateOnly don: return ToDate(don.ToDateTime(global::System.TimeOnly.MinValue));
                case global::System.TimeOnly ton: return ToTime(ton.ToTimeSpan());
                case global::System.TimeSpan span: return ToTime(span);
                case global::System.DateTimeOffset dto: return ToTimestamp(dto.UtcDateTime);
                case byte[] bytes: return bytes;
                case global::System.Array arr: return new ArrayValue(arr);
                case char c: return c.ToString();
                default: return global::System.Convert.ToString(v, Invariant.InvariantCulture);
            }
        }

        internal static string ToJavaString(object v, int jdbcType)
        {
            switch (v)
            {
                case null: case global::System.DBNull _: return null;
                case string s: return s;
                case byte[] b: return global::System.Text.Encoding.UTF8.GetString(b);
                default: return java.lang.Object.instancehelper_toString(ToJava(v, jdbcType));
            }
        }

        internal static byte[] ReadAll(java.io.InputStream s, int length)
        {
            var ms = new global::System.IO.MemoryStream();
            var buf = new byte[8192];
            while (length < 0 || ms.Length < length)
            {
                int n = s.read(buf, 0, length < 0 ? buf.Length : (int)global::System.Math.Min(buf.Length, length - ms.Length));
                if (n <= 0) break;
                ms.Write(buf, 0, n);
            }
            return ms.ToArray();
        }

        // JDBC type code for a provider type name (int4, varchar, DATETIME...) or, failing that, the .NET type.
        internal static int JdbcType(string typeName, global::System.Type clr)
        {
            string n = (typeName ?? "").ToLowerInvariant();
            int paren = n.IndexOf('(');
            if (paren >= 0) n = n.Substring(0, paren);
            n = n.Replace(" unsigned", "").Replace(" zerofill", "").Trim();
            if (n.StartsWith("_") || n.EndsWith("[]")) return Types.ARRAY;
            switch (n)
            {
                case "bool": case "boolean": return Types.BOOLEAN;
                case "bit": return clr == typeof(bool) ? Types.BIT : Types.BIT;
                case "tinyint": return Types.TINYINT;
                case "int2": case "smallint": case "smallserial": case "year": return Types.SMALLINT;
                case "int": case "int4": case "integer": case "mediumint": case "serial": case "oid": return Types.INTEGER;
                case "int8": case "bigint": case "bigserial": return Types.BIGINT;
                case "float4": case "real": case "float": return Types.REAL;
                case "float8": case "double": case "double precision": return Types.DOUBLE;
                case "numeric": return Types.NUMERIC;
                case "decimal": case "newdecimal": case "money": return Types.DECIMAL;
                case "char": case "bpchar": case "character": case "enum": case "set": return Types.CHAR;
                case "varchar": case "character varying": case "text": case "name": case "citext": case "var_string": case "string": return Types.VARCHAR;
                case "tinytext": case "mediumtext": case "longtext": case "json": case "jsonb": return Types.LONGVARCHAR;
                case "date": case "newdate": return Types.DATE;
                case "time": case "timetz": case "time with time zone": case "time without time zone": return Types.TIME;
                case "timestamp": case "timestamptz": case "datetime": case "timestamp with time zone": case "timestamp without time zone": return Types.TIMESTAMP;
                case "bytea": case "binary": return Types.BINARY;
                case "varbinary": return Types.VARBINARY;
                case "blob": case "tinyblob": case "mediumblob": case "longblob": return Types.LONGVARBINARY;
                case "xml": return Types.SQLXML;
            }
            if (clr == null) return Types.OTHER;
            if (clr == typeof(string) || clr == typeof(char)) return Types.VARCHAR;
            if (clr == typeof(bool)) return Types.BOOLEAN;
            if (clr == typeof(short) || clr == typeof(sbyte) || clr == typeof(byte)) return Types.SMALLINT;
            if (clr == typeof(int) || clr == typeof(ushort)) return Types.INTEGER;
            if (clr == typeof(long) || clr == typeof(uint)) return Types.BIGINT;
            if (clr == typeof(float)) return Types.REAL;
            if (clr == typeof(double)) return Types.DOUBLE;
            if (clr == typeof(decimal) || clr == typeof(ulong)) return Types.DECIMAL;
            if (clr == typeof(global::System.DateTime) || clr == typeof(global::System.DateTimeOffset)) return Types.TIMESTAMP;
            if (clr == typeof(global::System.DateOnly)) return Types.DATE;
            if (clr == typeof(global::System.TimeSpan) || clr == typeof(global::System.TimeOnly)) return Types.TIME;
            if (clr == typeof(byte[])) return Types.VARBINARY;
            if (clr.IsArray) return Types.ARRAY;
            return Types.OTHER;
        }

        internal static string JavaClassName(int t) => t switch
        {
            Types.BIT or Types.BOOLEAN => "java.lang.Boolean",
            Types.TINYINT or Types.SMALLINT or Types.INTEGER => "java.lang.Integer",
            Types.BIGINT => "java.lang.Long",
            Types.REAL => "java.lang.Float",
            Types.FLOAT or Types.DOUBLE => "java.lang.Double",
            Types.NUMERIC or Types.DECIMAL => "java.math.BigDecimal",
            Types.DATE => "java.sql.Date",
            Types.TIME => "java.sql.Time",
            Types.TIMESTAMP => "java.sql.Timestamp",
            Types.BINARY or Types.VARBINARY or Types.LONGVARBINARY or Types.BLOB => "[B",
            Types.ARRAY => "java.sql.Array",
            _ => "java.lang.String"
        };
    }

    internal sealed class ArrayValue : java.lang.Object, Array
    {
        private readonly global::System.Array values;
        internal ArrayValue(global::System.Array values) { this.values = values; }
        private global::System.Type Element => values.GetType().GetElementType();
        /// <summary>
        /// Gives the .NET element type name, such as Int32, where JDBC's getBaseTypeName gives the
        /// SQL type name of the elements.
        /// </summary>
        public string getBaseTypeName() => Element.Name;
        public int getBaseType() => SqlValues.JdbcType(null, Element);
        public object getArray()
        {
            var r = new object[values.Length];
            int i = 0;
            foreach (object o in values) r[i++] = SqlValues.ToJava(o, getBaseType());
            return r;
        }
        public ResultSet getResultSet()
        {
            var rows = new global::System.Collections.Generic.List<object[]>();
            int i = 0;
            foreach (object o in values) rows.Add(new object[] { ++i, o });
            return RowsResultSet.Of(null, new[] { new Col("INDEX", Types.INTEGER), new Col("VALUE", getBaseType()) }, rows);
        }
        /// <summary>
        /// Does nothing, so the array stays fully usable, unlike JDBC, where every method other
        /// than free throws SQLException once free has been called.
        /// </summary>
        public void free() { }
        public override string toString()
        {
            var sb = new global::System.Text.StringBuilder("{");
            foreach (object o in values) { if (sb.Length > 1) sb.Append(','); sb.Append(SqlValues.ToJavaString(o, getBaseType()) ?? "NULL"); }
            return sb.Append('}').ToString();
        }
    }

    // Blob and Clob held in memory, as the drivers return them after reading the column.
    internal sealed class BytesBlob : java.lang.Object, Blob
    {
        private byte[] data;
        internal BytesBlob(byte[] data) { this.data = data; }
        public long length() => data.Length;
        public byte[] getBytes(long pos, int length)
        {
            if (pos < 1 || length < 0) throw new SQLException("Invalid position or length");
            int start = (int)global::System.Math.Min(pos - 1, data.Length), n = global::System.Math.Min(length, data.Length - start);
            var r = new byte[n];
            global::System.Array.Copy(data, start, r, 0, n);
            return r;
        }
        public java.io.InputStream getBinaryStream() => new BytesInput(data);
        public java.io.OutputStream setBinaryStream(long pos) => new BlobOutput(this, pos);
        public int setBytes(long pos, byte[] bytes)
        {
            if (pos < 1) throw new SQLException("Invalid position " + pos);
            int start = (int)pos - 1;
            if (start + bytes.Length > data.Length) global::System.Array.Resize(ref data, start + bytes.Length);
            global::System.Array.Copy(bytes, 0, data, start, bytes.Length);
            return bytes.Length;
        }
        /// <summary>
        /// Only empties the data, so later calls see a zero-length Blob instead of the SQLException
        /// that JDBC specifies for any method other than free after free.
        /// </summary>
        public void free() { data = new byte[0]; }

        private sealed class BlobOutput : java.io.OutputStream
        {
            private readonly BytesBlob blob;
            private long pos;
            internal BlobOutput(BytesBlob blob, long pos) { this.blob = blob; this.pos = pos; }
            public override void write(int b) { blob.setBytes(pos++, new[] { (byte)b }); }
        }
    }

    internal sealed class StringClob : java.lang.Object, NClob
    {
        private string data;
        internal StringClob(string data) { this.data = data; }
        public long length() => data.Length;
        public string getSubString(long pos, int length)
        {
            if (pos < 1 || length < 0) throw new SQLException("Invalid position or length");
            int start = (int)global::System.Math.Min(pos - 1, data.Length);
            return data.Substring(start, global::System.Math.Min(length, data.Length - start));
        }
        public java.io.Reader getCharacterStream() => new CharsInput(data);
        public int setString(long pos, string str)
        {
            if (pos < 1) throw new SQLException("Invalid position " + pos);
            int start = (int)pos - 1;
            string head = data.Length >= start ? data.Substring(0, start) : data.PadRight(start);
            string tail = data.Length > start + str.Length ? data.Substring(start + str.Length) : "";
            data = head + str + tail;
            return str.Length;
        }
        /// <summary>
        /// Only empties the text, so later calls see a zero-length Clob instead of the SQLException
        /// that JDBC specifies for any method other than free after free.
        /// </summary>
        public void free() { data = ""; }
        public override string toString() => data;
    }

    internal sealed class BytesInput : java.io.InputStream
    {
        private readonly byte[] data;
        private int pos;
        internal BytesInput(byte[] data) { this.data = data; }
        public override int read() => pos < data.Length ? data[pos++] : -1;
        public override int read(byte[] b, int off, int len)
        {
            if (pos >= data.Length) return len == 0 ? 0 : -1;
            int n = global::System.Math.Min(len, data.Length - pos);
            global::System.Array.Copy(data, pos, b, off, n);
            pos += n;
            return n;
        }
    }

    internal sealed class CharsInput : java.io.Reader
    {
        private readonly string data;
        private int pos;
        internal CharsInput(string data) { this.data = data; }
        public override int read(char[] b, int off, int len)
        {
            if (pos >= data.Length) return len == 0 ? 0 : -1;
            int n = global::System.Math.Min(len, data.Length - pos);
            data.CopyTo(pos, b, off, n);
            pos += n;
            return n;
        }
        public override void close() { }
    }
}
