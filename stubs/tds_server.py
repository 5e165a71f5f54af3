#!/usr/bin/env python3
"""Stand-in for ELO's Microsoft SQL Server (the database the ELODatevCommunicator reads and writes).

A TDS 7.4 server on 127.0.0.1, backed by SQLite (python3 stdlib only). It creates the tables of the
ELO database schema script (T-SQL CREATE TABLE, shipped with the program) and serves System.Data.SqlClient:
PRELOGIN (encryption NOT_SUP, MARS 0), LOGIN7 (login, password and database checked), SQL batches,
RPC sp_executesql with typed parameters, SqlBulkCopy (metadata query, 'insert bulk', BULK_LOAD rows),
result sets typed by the schema, row counts in DONE, errors as ERROR tokens.

Usage: tds_server.py PORT SCHEMA.sql LOGIN PASSWORD DATABASE [SQLITE-FILE]
"""
import datetime
import decimal
import re
import socketserver
import sqlite3
import struct
import sys
import threading

COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])   # SQL_Latin1_General_CP1_CI_AS
COLLATION_NAME = "SQL_Latin1_General_CP1_CI_AS"
TDS_VERSION = bytes([0x74, 0x00, 0x00, 0x04])       # TDS 7.4
DONE_MORE, DONE_ERROR, DONE_COUNT, DONE_ATTN = 0x01, 0x02, 0x10, 0x20
CMD_SELECT, CMD_INSERT, CMD_DELETE, CMD_UPDATE = 0xC1, 0xC3, 0xC4, 0xC5


class SqlError(Exception):
    def __init__(self, number, message, klass=16):
        Exception.__init__(self, message)
        self.number, self.message, self.klass = number, message, klass


# ----------------------------------------------------------------------------------------------
# Schema: T-SQL CREATE TABLE -> column types for TDS, SQLite tables
# ----------------------------------------------------------------------------------------------
class Column:
    def __init__(self, name, type_, length=0, precision=0, scale=0, nullable=True, identity=False):
        self.name, self.type, self.length = name, type_, length      # length in chars, -1 = max
        self.precision, self.scale = precision, scale
        self.nullable, self.identity = nullable, identity


TABLES = {}   # lower-case name -> (name, [Column])


def unquote(name):
    return name.strip().strip('[]"')


def table_name(text):
    """'[dbo].[tabX]' / 'dbo.tabX' / 'tabX' -> 'tabX'."""
    return unquote(re.split(r'\.', text.strip())[-1])


def split_top(text, sep=','):
    parts, depth, cur = [], 0, ''
    for ch in text:
        if ch == '(':
            depth += 1
        elif ch == ')':
            depth -= 1
        if ch == sep and depth == 0:
            parts.append(cur)
            cur = ''
        else:
            cur += ch
    parts.append(cur)
    return [p.strip() for p in parts if p.strip()]


def load_schema(path, db):
    text = re.sub(r'--[^\n]*', '', open(path, encoding='utf-8-sig').read())
    for m in re.finditer(r'(?is)CREATE\s+TABLE\s+([\w\[\]\."]+)\s*\((.*?)\)\s*;', text):
        name, columns, ddl = table_name(m.group(1)), [], []
        for part in split_top(m.group(2)):
            cm = re.match(r'(?is)([\[\]"\w]+)\s+(\w+)\s*(?:\(([^)]*)\))?(.*)', part)
            cname, ctype, args, rest = unquote(cm.group(1)), cm.group(2).lower(), cm.group(3), cm.group(4).upper()
            col = Column(cname, ctype, nullable='NOT NULL' not in rest, identity='IDENTITY' in rest)
            if ctype not in ('int', 'bigint', 'bit', 'decimal', 'float', 'nvarchar', 'datetime', 'datetime2'):
                sys.exit('%s.%s: Typ %s wird vom Stand-in nicht unterstützt.' % (name, cname, ctype))
            if ctype == 'nvarchar':
                col.length = -1 if args.strip().lower() == 'max' else int(args)
            elif ctype == 'decimal':
                nums = [int(a) for a in args.split(',')] if args else [18, 0]
                col.precision, col.scale = nums[0], nums[1] if len(nums) > 1 else 0
            elif ctype == 'datetime2':
                col.scale = int(args) if args else 7
            columns.append(col)
            if col.identity:
                ddl.append('"%s" INTEGER PRIMARY KEY AUTOINCREMENT' % cname)
                continue
            # INT (not INTEGER): a key that is no identity must not become SQLite's rowid, which fills itself
            affinity = {'int': 'INT', 'bigint': 'INT', 'bit': 'INT', 'decimal': 'REAL', 'float': 'REAL'}.get(ctype, 'TEXT')
            d = '"%s" %s' % (cname, affinity)
            if ctype == 'nvarchar':
                d += ' COLLATE NOCASE'
                if col.length > 0:
                    d += ' CHECK(length("%s") <= %d)' % (cname, col.length)
            if not col.nullable:
                d += ' NOT NULL'
            dm = re.search(r'DEFAULT\s+\(*([^\s)]+)', rest)
            if dm:
                d += ' DEFAULT %s' % dm.group(1)
            if 'PRIMARY KEY' in rest:
                d += ' PRIMARY KEY'
            ddl.append(d)
        TABLES[name.lower()] = (name, columns)
        db.execute('CREATE TABLE IF NOT EXISTS "%s" (%s)' % (name, ', '.join(ddl)))


# ----------------------------------------------------------------------------------------------
# Values: SQLite <-> Python <-> TDS
# ----------------------------------------------------------------------------------------------
def to_python(col, v):
    if v is None:
        return None
    t = col.type
    if t in ('int', 'bigint'):
        return int(v)
    if t == 'bit':
        return bool(int(v))
    if t == 'decimal':
        return decimal.Decimal(str(v)).quantize(decimal.Decimal(1).scaleb(-col.scale))
    if t == 'float':
        return float(v)
    if t in ('datetime', 'datetime2'):
        return datetime.datetime.fromisoformat(str(v).strip())
    return str(v)


def to_sqlite(v):
    if isinstance(v, bool):
        return int(v)
    if isinstance(v, decimal.Decimal):
        return float(v)
    if isinstance(v, datetime.datetime):
        return v.isoformat(sep=' ')
    return v


def b_varchar(s):
    return bytes([len(s)]) + s.encode('utf-16-le')


def us_varchar(s):
    return struct.pack('<H', len(s)) + s.encode('utf-16-le')


# NOT NULL columns of fixed size are described (and read by the client) in their fixed types.
FIXED = {'int': 0x38, 'bigint': 0x7F, 'bit': 0x32, 'float': 0x3E, 'datetime': 0x3D}
NULLABLE = {'int': (0x26, 4), 'bigint': (0x26, 8), 'bit': (0x68, 1), 'float': (0x6D, 8), 'datetime': (0x6F, 8)}


def type_info(col):
    t = col.type
    if not col.nullable and t in FIXED:
        return bytes([FIXED[t]])
    if t in NULLABLE:
        return bytes(NULLABLE[t])
    if t == 'decimal':
        return bytes([0x6A, 17, col.precision, col.scale])
    if t == 'datetime2':
        return bytes([0x2A, col.scale])
    if t == 'varbinary':
        return bytes([0xA5]) + struct.pack('<H', col.length)
    return bytes([0xE7]) + struct.pack('<H', 0xFFFF if col.length < 0 else col.length * 2) + COLLATION


def encode_value(col, v):
    if not col.nullable and col.type in FIXED and v is not None:
        return encode_nullable(col, v)[1:]
    return encode_nullable(col, v)


def encode_nullable(col, v):
    t = col.type
    if t in ('nvarchar', 'varbinary'):
        data = None if v is None else (v if t == 'varbinary' else v.encode('utf-16-le'))
        if col.length < 0:       # PLP (nvarchar(max))
            if data is None:
                return b'\xff' * 8
            return struct.pack('<Q', len(data)) + (struct.pack('<I', len(data)) + data if data else b'') + b'\0\0\0\0'
        return b'\xff\xff' if data is None else struct.pack('<H', len(data)) + data
    if v is None:
        return b'\0'
    if t in ('int', 'bigint'):
        n = NULLABLE[t][1]
        return bytes([n]) + v.to_bytes(n, 'little', signed=True)
    if t == 'bit':
        return b'\x01' + bytes([1 if v else 0])
    if t == 'decimal':
        units = int(v.scaleb(col.scale))
        return bytes([17, 1 if units >= 0 else 0]) + abs(units).to_bytes(16, 'little')
    if t == 'float':
        return b'\x08' + struct.pack('<d', v)
    if t == 'datetime':
        days = (v.date() - datetime.date(1900, 1, 1)).days
        ticks = round((v.hour * 3600 + v.minute * 60 + v.second + v.microsecond / 1e6) * 300)
        return b'\x08' + struct.pack('<iI', days, ticks)
    # datetime2(scale): Zeit in 10^-scale Sekunden, dann Tage seit 0001-01-01
    units = (v.hour * 3600 + v.minute * 60 + v.second) * 10 ** col.scale + v.microsecond * 10 ** col.scale // 1000000
    data = units.to_bytes(3 if col.scale <= 2 else (4 if col.scale <= 4 else 5), 'little') \
        + (v.date() - datetime.date(1, 1, 1)).days.to_bytes(3, 'little')
    return bytes([len(data)]) + data


class Reader:
    """Reads what the client sends: RPC parameters and BULK_LOAD rows."""
    def __init__(self, data, pos=0):
        self.data, self.pos = data, pos

    def take(self, n):
        b = self.data[self.pos:self.pos + n]
        self.pos += n
        return b

    def u8(self):
        return self.take(1)[0]

    def u16(self):
        return struct.unpack('<H', self.take(2))[0]

    def u32(self):
        return struct.unpack('<I', self.take(4))[0]

    def b_varchar(self):
        return self.take(self.u8() * 2).decode('utf-16-le')

    def plp(self):
        if struct.unpack('<Q', self.take(8))[0] == 0xFFFFFFFFFFFFFFFF:
            return None
        data = b''
        while True:
            n = self.u32()
            if n == 0:
                return data
            data += self.take(n)

    def type_info(self):
        t = self.u8()
        fixed = {0x38: 4, 0x7F: 8, 0x32: 1, 0x3E: 8, 0x3D: 8}
        if t in fixed:
            return {'tds': t, 'fixed': fixed[t]}
        if t in (0x26, 0x68, 0x6D, 0x6F):
            return {'tds': t, 'max': self.u8()}
        if t in (0x6A, 0x6C):
            self.u8()
            return {'tds': t, 'precision': self.u8(), 'scale': self.u8()}
        if t == 0x2A:
            return {'tds': t, 'scale': self.u8()}
        if t == 0xE7:
            info = {'tds': t, 'max': self.u16()}
            self.take(5)
            return info
        raise SqlError(50000, 'TDS-Typ 0x%02X wird vom Stand-in nicht unterstützt.' % t)

    def value(self, ti):
        t = ti['tds']
        if t == 0xE7:
            if ti['max'] == 0xFFFF:
                raw = self.plp()
            else:
                n = self.u16()
                raw = None if n == 0xFFFF else self.take(n)
            return None if raw is None else raw.decode('utf-16-le')
        if 'fixed' in ti:
            raw = self.take(ti['fixed'])
        else:
            raw = self.take(self.u8())
            if not raw:
                return None
        if t in (0x38, 0x7F, 0x26):
            return int.from_bytes(raw, 'little', signed=True)
        if t in (0x32, 0x68):
            return raw[0] != 0
        if t in (0x3E, 0x6D):
            return struct.unpack('<d', raw)[0]
        if t in (0x6A, 0x6C):
            units = int.from_bytes(raw[1:], 'little')
            return decimal.Decimal(units if raw[0] else -units).scaleb(-ti['scale'])
        if t in (0x3D, 0x6F):
            days, ticks = struct.unpack('<iI', raw)
            return datetime.datetime(1900, 1, 1) + datetime.timedelta(days=days, milliseconds=round(ticks * 10 / 3))
        day = datetime.datetime(1, 1, 1) + datetime.timedelta(days=int.from_bytes(raw[-3:], 'little'))
        return day + datetime.timedelta(microseconds=int.from_bytes(raw[:-3], 'little') * 1000000 // 10 ** ti['scale'])


# ----------------------------------------------------------------------------------------------
# Tokens
# ----------------------------------------------------------------------------------------------
def done(token, status, cmd=0, count=0):
    return bytes([token]) + struct.pack('<HHQ', status, cmd, count)


def error_token(number, message, klass=16):
    body = struct.pack('<iBB', number, 1, klass) + us_varchar(message) + b_varchar('ELO-SQL-Stand-in') + b_varchar('') + struct.pack('<i', 1)
    return b'\xAA' + struct.pack('<H', len(body)) + body


def env_change(kind, new, old):
    body = bytes([kind]) + new + old
    return b'\xE3' + struct.pack('<H', len(body)) + body


def result_set(columns, rows, with_rows=True):
    meta = b'\x81' + struct.pack('<H', len(columns))
    for col in columns:
        flags = (0x01 if col.nullable else 0) | (0x10 if col.identity else 0x04)
        meta += struct.pack('<IH', 0, flags) + type_info(col) + b_varchar(col.name)
    if with_rows:
        for row in rows:
            meta += b'\xD1' + b''.join(encode_value(c, v) for c, v in zip(columns, row))
    return meta


def infer_column(name, values):
    sample = next((v for v in values if v is not None), None)
    if isinstance(sample, int):
        big = any(v is not None and not -2 ** 31 <= v < 2 ** 31 for v in values)
        return Column(name, 'bigint' if big else 'int')
    if isinstance(sample, float):
        return Column(name, 'float')
    return Column(name, 'nvarchar', length=4000 if all(v is None or len(str(v)) <= 4000 for v in values) else -1)


# ----------------------------------------------------------------------------------------------
# T-SQL -> SQLite
# ----------------------------------------------------------------------------------------------
def outside_strings(sql, fn):
    parts = re.split(r"('(?:[^']|'')*')", sql)
    return ''.join(p if i % 2 else fn(p) for i, p in enumerate(parts))


def translate(sql):
    def fix(p):
        p = re.sub(r'\[([^\]]*)\]', r'"\1"', p)
        p = re.sub(r'(?i)(?:"dbo"|\bdbo)\s*\.\s*', '', p)
        p = re.sub(r'(?i)@@trancount\b', '0', p)
        return re.sub(r'(?i)\bN$', '', p)          # N'...' -> '...'
    return outside_strings(sql, fix)


def split_batch(sql):
    statements = []
    for piece in outside_strings(sql, lambda p: p.replace(';', '\0')).split('\0'):
        for s in re.split(r'(?i)\s+(?=SET\s+FMTONLY\b|exec(?:ute)?\s)', piece):
            if s.strip():
                statements.append(s.strip())
    return statements


def sqlite_error(exc):
    msg = str(exc)
    m = re.match(r'no such table: (.*)', msg)
    if m:
        return SqlError(208, "Invalid object name '%s'." % m.group(1))
    m = re.match(r'(?:no such column|table \S+ has no column named): ?(.*)', msg)
    if m:
        return SqlError(207, "Invalid column name '%s'." % m.group(1).strip())
    m = re.match(r'NOT NULL constraint failed: (\w+)\.(\w+)', msg)
    if m:
        return SqlError(515, "Cannot insert the value NULL into column '%s', table '%s'; column does not allow nulls." % (m.group(2), m.group(1)))
    if 'CHECK constraint failed' in msg:
        return SqlError(8152, 'String or binary data would be truncated.')
    if 'UNIQUE constraint failed' in msg:
        return SqlError(2627, 'Violation of PRIMARY KEY constraint. Cannot insert duplicate key. (%s)' % msg)
    m = re.search(r'near "([^"]*)": syntax error', msg)
    if m:
        return SqlError(102, "Incorrect syntax near '%s'." % m.group(1))
    return SqlError(50000, msg)


# ----------------------------------------------------------------------------------------------
# Session
# ----------------------------------------------------------------------------------------------
class Session(socketserver.BaseRequestHandler):
    def setup(self):
        self.packet_size, self.packet_id = 4096, 0
        self.identity_insert, self.fmtonly, self.bulk = set(), False, None

    def recv_exact(self, n):
        data = b''
        while len(data) < n:
            chunk = self.request.recv(n - len(data))
            if not chunk:
                raise EOFError()
            data += chunk
        return data

    def read_message(self):
        payload, kind, first_status = b'', None, None
        while True:
            header = self.recv_exact(8)
            kind, status, length = header[0], header[1], struct.unpack('>H', header[2:4])[0]
            first_status = status if first_status is None else first_status
            payload += self.recv_exact(length - 8)
            if status & 0x01:
                return kind, first_status, payload

    def send(self, payload):
        size = self.packet_size - 8
        chunks = [payload[i:i + size] for i in range(0, len(payload), size)] or [b'']
        out = b''
        for i, chunk in enumerate(chunks):
            self.packet_id = (self.packet_id + 1) % 256
            out += struct.pack('>BBHHBB', 0x04, 1 if i == len(chunks) - 1 else 0, len(chunk) + 8, 0, self.packet_id, 0) + chunk
        self.request.sendall(out)

    def handle(self):
        try:
            while True:
                kind, status, payload = self.read_message()
                if status & 0x18:          # RESETCONNECTION: Sitzungszustand zurücksetzen
                    self.identity_insert, self.fmtonly, self.bulk = set(), False, None
                if kind == 0x12:
                    self.send(self.prelogin())
                elif kind == 0x10:
                    answer, ok = self.login(payload)
                    self.send(answer)
                    if not ok:
                        return
                elif kind == 0x01:
                    self.send(self.batch(payload[struct.unpack('<I', payload[:4])[0]:].decode('utf-16-le')))
                elif kind == 0x03:
                    self.send(self.rpc(payload))
                elif kind == 0x07:
                    self.send(self.bulk_load(payload))
                elif kind == 0x06:
                    self.send(done(0xFD, DONE_ATTN))
                else:
                    self.send(error_token(50000, 'Nachrichtentyp 0x%02X wird nicht unterstützt.' % kind) + done(0xFD, DONE_ERROR))
        except (EOFError, ConnectionError):
            pass

    # -- PRELOGIN / LOGIN7 ---------------------------------------------------------------------
    def prelogin(self):
        options = [(0x00, bytes([15, 0, 0x07, 0xD0, 0, 0])), (0x01, b'\x02'), (0x02, b'\x00'), (0x03, b''), (0x04, b'\x00')]
        offset, head, body = len(options) * 5 + 1, b'', b''
        for token, data in options:
            head += struct.pack('>BHH', token, offset + len(body), len(data))
            body += data
        return head + b'\xFF' + body

    def login(self, p):
        def text(at):
            off, n = struct.unpack('<HH', p[at:at + 4])
            return p[off:off + n * 2]
        user = text(40).decode('utf-16-le')
        password = bytes((((b ^ 0xA5) << 4) & 0xF0) | ((b ^ 0xA5) >> 4) for b in text(44)).decode('utf-16-le')
        database = text(68).decode('utf-16-le') or self.server.database
        if user != self.server.login or password != self.server.password:
            return error_token(18456, "Login failed for user '%s'." % user, 14) + done(0xFD, DONE_ERROR), False
        if database.lower() != self.server.database.lower():
            return error_token(4060, 'Cannot open database "%s" requested by the login. The login failed.' % database, 11) + done(0xFD, DONE_ERROR), False
        self.packet_size = min(max(struct.unpack('<I', p[8:12])[0], 512), 32767) or 4096
        name = 'ELO SQL Server (Stand-in)'
        ack = b'\x01' + TDS_VERSION + b_varchar(name) + bytes([15, 0, 0x07, 0xD0])
        return (env_change(1, b_varchar(self.server.database), b_varchar('master'))
                + env_change(7, bytes([5]) + COLLATION, b'\x00')
                + b'\xAD' + struct.pack('<H', len(ack)) + ack
                + env_change(4, b_varchar(str(self.packet_size)), b_varchar('4096'))
                + done(0xFD, 0)), True

    # -- SQL batch / RPC -----------------------------------------------------------------------
    def statements(self, sql, args, done_token):
        """Runs the statements; an error ends its statement, a syntax error (102) the rest as well (as SQL Server does)."""
        out = b''
        for stmt in split_batch(sql):
            try:
                out += self.execute(stmt, args, done_token, DONE_MORE)
            except SqlError as e:
                out += error_token(e.number, e.message, e.klass) + done(done_token, DONE_MORE | DONE_ERROR)
                if e.number == 102:
                    break
        return out

    def batch(self, sql):
        return self.statements(sql, {}, 0xFD) + done(0xFD, 0)

    def rpc(self, p):
        r = Reader(p, struct.unpack('<I', p[:4])[0])
        n = r.u16()
        proc = 'sp_executesql' if n == 0xFFFF and r.u16() == 10 else (r.take(n * 2).decode('utf-16-le') if n != 0xFFFF else '')
        r.u16()
        params = []
        try:
            while r.pos < len(p):
                pname = r.b_varchar()
                r.u8()
                params.append((pname, r.value(r.type_info())))
            if proc.lower() != 'sp_executesql':
                raise SqlError(2812, "Could not find stored procedure '%s'." % proc)
        except SqlError as e:
            return error_token(e.number, e.message, e.klass) + done(0xFE, DONE_ERROR)
        args = {name.lstrip('@'): to_sqlite(v) for name, v in params[2:]}
        return self.statements(params[0][1], args, 0xFF) + b'\x79' + struct.pack('<i', 0) + done(0xFE, 0)

    def execute(self, stmt, args, done_token, more):
        m = re.match(r'(?is)SET\s+FMTONLY\s+(ON|OFF)\s*(.*)', stmt)
        if m:
            self.fmtonly = m.group(1).upper() == 'ON'
            return self.execute(m.group(2), args, done_token, more) if m.group(2).strip() else done(done_token, more)
        m = re.match(r'(?is)SET\s+IDENTITY_INSERT\s+(\S+)\s+(ON|OFF)\s*$', stmt)
        if m:
            name, columns = self.table(m.group(1))
            if not any(c.identity for c in columns):
                raise SqlError(8106, "Table '%s' does not have the identity property. Cannot perform SET operation." % name)
            (self.identity_insert.add if m.group(2).upper() == 'ON' else self.identity_insert.discard)(name.lower())
            return done(done_token, more)
        m = re.match(r"(?is)exec(?:ute)?\s+(?:\S*\.\.)?sp_tablecollations_\d+\s+N?'([^']*)'", stmt)
        if m:
            return self.table_collations(m.group(1), done_token, more)
        m = re.match(r'(?is)insert\s+bulk\s+(\S+)\s*\(', stmt)
        if m:
            self.bulk = self.table(m.group(1))
            return done(done_token, more)
        m = re.match(r'(?is)INSERT\s+INTO\s+([\w\[\]\."]+)\s*\(([^)]*)\)', stmt)
        if m:
            name, columns = self.table(m.group(1))
            given = [unquote(c).lower() for c in m.group(2).split(',')]
            for c in columns:
                if c.identity and c.name.lower() in given and name.lower() not in self.identity_insert:
                    raise SqlError(544, "Cannot insert explicit value for identity column in table '%s' when IDENTITY_INSERT is set to OFF." % name)
        return self.run_sqlite(stmt, args, done_token, more)

    def table(self, text):
        name = table_name(text)
        if name.lower() not in TABLES:
            raise SqlError(208, "Invalid object name '%s'." % name)
        return TABLES[name.lower()]

    def run_sqlite(self, stmt, args, done_token, more):
        sql = translate(stmt)
        with self.server.lock:
            try:
                cur = self.server.db.execute(sql, {k: v for k, v in args.items() if '@' + k in sql})
                rows = cur.fetchall() if cur.description else None
            except sqlite3.Error as e:
                raise sqlite_error(e)
        if rows is None:
            verb = sql.lstrip().split(None, 1)[0].upper()
            cmd = {'INSERT': CMD_INSERT, 'UPDATE': CMD_UPDATE, 'DELETE': CMD_DELETE}.get(verb)
            return done(done_token, more | DONE_COUNT, cmd, cur.rowcount) if cmd else done(done_token, more)
        m = re.search(r'(?is)\bFROM\s+"?(\w+)', sql)
        known = {c.name.lower(): c for c in TABLES.get(m.group(1).lower(), ('', []))[1]} if m else {}
        columns = []
        for i, d in enumerate(cur.description):
            col = known.get(d[0].lower()) or infer_column(d[0], [r[i] for r in rows])
            columns.append(Column(d[0], col.type, col.length, col.precision, col.scale, col.nullable, col.identity))
        values = [[to_python(c, v) for c, v in zip(columns, row)] for row in rows]
        if self.fmtonly:
            return result_set(columns, [], False) + done(done_token, more, CMD_SELECT)
        return result_set(columns, values) + done(done_token, more | DONE_COUNT, CMD_SELECT, len(values))

    def table_collations(self, text, done_token, more):
        name, columns = self.table(text)
        meta = [Column('colid', 'int', nullable=False), Column('name', 'nvarchar', 128, nullable=False),
                Column('tds_collation_100', 'varbinary', 5), Column('collation_name', 'nvarchar', 128)]
        rows = []
        for i, c in enumerate(columns):
            text_type = c.type == 'nvarchar'
            rows.append([i + 1, c.name, COLLATION if text_type else None, COLLATION_NAME if text_type else None])
        return (result_set(meta, rows) + done(0xFF, DONE_MORE | DONE_COUNT, CMD_SELECT, len(rows))
                + b'\x79' + struct.pack('<i', 0) + done(0xFE, more))

    # -- BULK_LOAD -----------------------------------------------------------------------------
    def bulk_load(self, p):
        if self.bulk is None:
            return error_token(4804, 'BULK_LOAD ohne vorausgehendes insert bulk.') + done(0xFD, DONE_ERROR)
        (name, columns), self.bulk = self.bulk, None
        r, names, infos, rows = Reader(p), [], [], []
        try:
            while r.pos < len(p):
                token = r.u8()
                if token == 0x81:
                    for _ in range(r.u16()):
                        r.take(6)
                        infos.append(r.type_info())
                        names.append(r.b_varchar())
                elif token == 0xD1:
                    rows.append([to_sqlite(r.value(ti)) for ti in infos])
                elif token == 0xFD:
                    r.take(12)
                else:
                    raise SqlError(4804, 'Unerwartetes Token 0x%02X im BULK_LOAD.' % token)
            sql = 'INSERT INTO "%s" (%s) VALUES (%s)' % (name, ', '.join('"%s"' % n for n in names), ', '.join('?' * len(names)))
            with self.server.lock:
                try:
                    self.server.db.execute('SAVEPOINT bulk')
                    self.server.db.executemany(sql, rows)
                    self.server.db.execute('RELEASE bulk')
                except sqlite3.Error as e:
                    self.server.db.execute('ROLLBACK TO bulk')
                    self.server.db.execute('RELEASE bulk')
                    raise sqlite_error(e)
        except SqlError as e:
            return error_token(e.number, e.message, e.klass) + done(0xFD, DONE_ERROR)
        return done(0xFD, DONE_COUNT, CMD_INSERT, len(rows))


class Server(socketserver.ThreadingMixIn, socketserver.TCPServer):
    daemon_threads = True
    allow_reuse_address = True


def main():
    if len(sys.argv) < 6:
        sys.exit(__doc__)
    port, schema, login, password, database = sys.argv[1:6]
    db = sqlite3.connect(sys.argv[6] if len(sys.argv) > 6 else ':memory:', check_same_thread=False, isolation_level=None)
    load_schema(schema, db)
    server = Server(('127.0.0.1', int(port)), Session)
    server.db, server.lock = db, threading.Lock()
    server.login, server.password, server.database = login, password, database
    print('ELO-SQL-Stand-in auf 127.0.0.1:%s, Datenbank %s, %d Tabellen' % (port, database, len(TABLES)), flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
