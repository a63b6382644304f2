#!/usr/bin/python3
"""Stand-in for Microsoft SQL Server, the database that DownLoadFile's SqlHelper reads.

A small TDS 7.4 endpoint on 127.0.0.1 (port 1433, or the first argument) for Mono's
System.Data.SqlClient: it answers PRELOGIN (encryption not supported), takes any LOGIN7, and runs
SQL batches and sp_executesql calls on SQLite (Python's sqlite3, Debian's SQLite) over an
in-memory database made by seed.sql beside this file. It rewrites only what SQLite can't read as
written: T-SQL's + between strings becomes || (a + between two numbers stays), and a
database.schema. prefix ([db].[dbo].) is dropped. Result sets go back as COLMETADATA/ROW/DONE,
SQLite's errors as ERROR tokens (class 16), which the client raises as SqlException.
"""
import os, re, socketserver, sqlite3, struct, sys, threading

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 1433
PACKET = 4096
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS
DB = sqlite3.connect(':memory:', check_same_thread=False)
DB.executescript(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'seed.sql')).read())
LOCK = threading.Lock()

QUOTED = re.compile(r"('(?:[^']|'')*'|--[^\n]*|/\*.*?\*/)", re.S)
PREFIX = re.compile(r"(?:(?:\[[^\]]*\]|\w+)\s*\.\s*)?(?:\[dbo\]|\bdbo\b)\s*\.\s*", re.I)
PLUS = re.compile(r"(?<![\w\]])(\d+(?:\.\d*)?\s*\+\s*\d)|\+")


def statements(sql):
    """Rewrites what SQLite can't read and splits the batch at its semicolons."""
    out, cur = [], ''
    for i, part in enumerate(QUOTED.split(sql)):
        if i % 2:
            cur += part
            continue
        part = PLUS.sub(lambda m: m.group(1) or '||', PREFIX.sub('', part))
        pieces = part.split(';')
        for piece in pieces[:-1]:
            out.append(cur + piece)
            cur = ''
        cur += pieces[-1]
    out.append(cur)
    return [s for s in out if QUOTED.sub('', s).strip()]


def bvar(s):
    return bytes([len(s)]) + s.encode('utf-16-le')


def token(tok, body):
    return bytes([tok]) + struct.pack('<H', len(body)) + body


def done(tok, status, count=0):
    return struct.pack('<BHHQ', tok, status, 0xC1, count)


def error(text):
    return token(0xAA, struct.pack('<iBB', 50000, 1, 16) + struct.pack('<H', len(text)) + text.encode('utf-16-le')
                 + bvar('127.0.0.1') + bvar('') + struct.pack('<i', 1))


def kind(values):  # column type from its values: bigint, float, varbinary(8000) or nvarchar(4000)
    values = [v for v in values if v is not None]
    for k, types in ((int, (int,)), (float, (int, float)), (bytes, (bytes,))):
        if values and all(isinstance(v, types) for v in values):
            return k
    return str


def resultset(cur):
    rows = cur.fetchall()
    kinds = [kind([r[i] for r in rows]) for i in range(len(cur.description))]
    out = [b'\x81', struct.pack('<H', len(kinds))]
    for d, k in zip(cur.description, kinds):
        info = {int: b'\x26\x08', float: b'\x6d\x08', bytes: b'\xa5\x40\x1f', str: b'\xe7\x40\x1f' + COLLATION}[k]
        out.append(struct.pack('<IH', 0, 0x0009) + info + bvar(d[0]))
    for r in rows:
        out.append(b'\xd1')
        for v, k in zip(r, kinds):
            if v is None:
                out.append(b'\x00' if k in (int, float) else b'\xff\xff')
            elif k in (int, float):
                out.append(b'\x08' + struct.pack('<q' if k is int else '<d', v))
            else:
                b = v if k is bytes else str(v).encode('utf-16-le')
                out.append(struct.pack('<H', len(b)) + b)
    return b''.join(out), len(rows)


def run(sql, params, rpc):
    """Runs each statement of the batch; returns the token stream that answers it."""
    inner, final = (0xFF, 0xFE) if rpc else (0xFD, 0xFD)
    results = []
    with LOCK:
        try:
            for s in statements(sql):
                cur = DB.execute(s, params)
                results.append(resultset(cur) if cur.description else (b'', max(cur.rowcount, 0)))
            DB.commit()
        except (sqlite3.Error, ValueError) as e:
            DB.rollback()
            return error(str(e)) + done(final, 0x02)
    out = b''
    for k, (data, n) in enumerate(results):
        out += data + done(inner, 0x10 if k == len(results) - 1 and not rpc else 0x11, n)
    if rpc:
        return out + b'\x79' + struct.pack('<i', 0) + done(final, 0)
    return out or done(final, 0)


class Reader:
    def __init__(self, data):
        self.data, self.i = data, 0

    def take(self, n):
        self.i += n
        return self.data[self.i - n:self.i]

    def unpack(self, fmt):
        return struct.unpack(fmt, self.take(struct.calcsize(fmt)))[0]

    def value(self):
        """Reads one RPC parameter's TYPE_INFO and value."""
        t = self.unpack('<B')
        if t in (0xE7, 0xA7, 0xEF, 0xAF, 0xA5, 0xAD):  # (N)VARCHAR, (N)CHAR, VARBINARY, BINARY
            size = self.unpack('<H')
            if t not in (0xA5, 0xAD):
                self.take(5)
            if size == 0xFFFF:  # PLP
                if self.unpack('<Q') == 0xFFFFFFFFFFFFFFFF:
                    return None
                b = b''
                while True:
                    n = self.unpack('<I')
                    if n == 0:
                        break
                    b += self.take(n)
            else:
                n = self.unpack('<H')
                if n == 0xFFFF:
                    return None
                b = self.take(n)
        elif t in (0x63, 0x23):  # NTEXT, TEXT
            self.take(4 + 5)
            n = self.unpack('<i')
            if n == -1:
                return None
            b = self.take(n)
        elif t in (0x26, 0x68, 0x6D):  # INTN, BITN, FLTN
            self.take(1)
            n = self.unpack('<B')
            if n == 0:
                return None
            return struct.unpack({1: '<b', 2: '<h', 4: '<i' if t == 0x26 else '<f', 8: '<q' if t == 0x26 else '<d'}[n], self.take(n))[0]
        else:
            raise ValueError('parameter type 0x%02X is not supported by the SQL Server stand-in' % t)
        if t in (0xE7, 0xEF, 0x63):
            return b.decode('utf-16-le')
        return b.decode('latin-1') if t in (0xA7, 0xAF, 0x23) else b


def rpc(data):
    r = Reader(data)
    n = r.unpack('<H')
    name = {10: 'sp_executesql'}.get(r.unpack('<H'), '') if n == 0xFFFF else r.take(2 * n).decode('utf-16-le')
    r.take(2)
    values = []
    while r.i < len(data):
        pname = r.take(2 * r.unpack('<B')).decode('utf-16-le')
        r.take(1)
        values.append((pname.lstrip('@'), r.value()))
    if name.lower() != 'sp_executesql':
        raise ValueError('procedure %s is not supported by the SQL Server stand-in' % name)
    return values[0][1], dict(values[2:])


class Handler(socketserver.BaseRequestHandler):
    def read(self, n):
        b = b''
        while len(b) < n:
            chunk = self.request.recv(n - len(b))
            if not chunk:
                raise EOFError
            b += chunk
        return b

    def message(self):
        data = b''
        while True:
            typ, status, length = struct.unpack('>BBH', self.read(4))
            self.read(4)
            data += self.read(length - 8)
            if status & 1:
                return typ, data

    def send(self, data):
        for i in range(0, max(len(data), 1), PACKET - 8):
            chunk = data[i:i + PACKET - 8]
            last = i + PACKET - 8 >= len(data)
            self.request.sendall(struct.pack('>BBHHBB', 4, 1 if last else 0, len(chunk) + 8, 0, 1, 0) + chunk)

    def handle(self):
        try:
            while True:
                typ, data = self.message()
                if typ == 0x12:  # PRELOGIN: version, encryption not supported, instance, MARS off
                    opts = [(0, bytes([16, 0, 0, 0, 0, 0])), (1, b'\x02'), (2, b'\x00'), (4, b'\x00')]
                    head, body, at = b'', b'', 5 * len(opts) + 1
                    for o, v in opts:
                        head += struct.pack('>BHH', o, at + len(body), len(v))
                        body += v
                    self.send(head + b'\xff' + body)
                elif typ == 0x10:  # LOGIN7
                    self.send(token(0xE3, b'\x01' + bvar('master') + bvar('master'))
                              + token(0xE3, b'\x07\x05' + COLLATION + b'\x00')
                              + token(0xAD, b'\x01' + bytes([0x74, 0, 0, 4]) + bvar('SQLite stand-in') + bytes([16, 0, 0, 0]))
                              + token(0xE3, b'\x04' + bvar(str(PACKET)) + bvar(str(PACKET)))
                              + done(0xFD, 0))
                elif typ in (0x01, 0x03):  # SQL batch, RPC (both after ALL_HEADERS)
                    data = data[struct.unpack('<I', data[:4])[0]:]
                    if typ == 0x01:
                        self.send(run(data.decode('utf-16-le'), {}, False))
                    else:
                        try:
                            sql, params = rpc(data)
                        except (ValueError, KeyError, struct.error) as e:
                            self.send(error(str(e)) + done(0xFE, 0x02))
                            continue
                        self.send(run(sql, params, True))
                elif typ == 0x06:  # attention
                    self.send(done(0xFD, 0x20))
                else:
                    self.send(error('message type 0x%02X is not supported by the SQL Server stand-in' % typ) + done(0xFD, 0x02))
        except (EOFError, ConnectionError):
            pass


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


if __name__ == '__main__':
    Server(('127.0.0.1', PORT), Handler).serve_forever()
