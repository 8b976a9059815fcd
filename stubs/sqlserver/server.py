#!/usr/bin/env python3
"""Stand-in for SQL Server: a TDS 7.4 server on 127.0.0.1 keeping its data in SQLite. It carries only what
DBHelper sends: SQL text, the stored procedures below, and SqlBulkCopy. Usage: server.py DB_FILE [PORT]"""
import os, re, socketserver, sqlite3, struct, sys

SCHEMA = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', '..', 'src', 'App_Data', 'schema.sql')
COLLATION = bytes.fromhex('1204d00000')  # Korean_Wansung_CI_AS
INT4, INT8, FLOAT, TEXT = b'\x26\x04', b'\x26\x08', b'\x6d\x08', b'\xe7\x40\x1f' + COLLATION

# Procedure bodies: each statement takes the call's parameters by name; {} stands for its input parameters in order.
# The return status is the row count of the last statement that changes rows; a select fills the output parameters.
PROCS = {
    'SP_TBA_우편번호_조회': ["select * from TBA_우편번호 where 주소 like '%' || :IN_TEXT || '%'"],
    'SP_TBA_사업자등록번호_조회': ['select * from TBA_사업자등록번호 where 사업자등록번호 = :IN_사업자등록번호'],
    'SP_TBA_사업자등록번호_등록': ['insert or replace into TBA_사업자등록번호 values ({})'],
    'SP_TBA_사업자등록번호검색_저장': ['insert or replace into TBA_사업자등록번호검색 values ({})'],
    'SP_TBA_사업자등록번호nts_등록': ['insert or replace into TBA_사업자등록번호nts values ({})'],
    'SP_TBC_업로드H_등록': ['insert into TBA_업로드H (파일순번, 파일명, 파일크기, 파일경로) select coalesce(max(파일순번), 0) + 1, '
                       ':IN_파일명, :IN_파일크기, :IN_파일경로 from TBA_업로드H',
                       'select max(파일순번) as OUT_파일순번 from TBA_업로드H'],
    'SP_TBA_업로드_수정': ['update TBA_업로드H set 작성자 = :IN_작성자, 비고 = :IN_비고 where 파일순번 = :IN_파일순번'],
    'SP_TBA_업로드_삭제': ['delete from TBA_업로드D where 파일순번 = :IN_파일순번',
                       'delete from TBA_업로드H where 파일순번 = :IN_파일순번'],
    'SP_TBA_공지사항_조회': ["select * from TBA_공지사항 where coalesce(:IN_회사코드, '') in ('', 회사코드)"],
    'SP_TBA_인증서_조회': ["select * from TBA_인증서 where coalesce(:IN_certs_drive, '') in ('', certs_drive)"],
}


def bvar(s):
    return bytes([len(s)]) + s.encode('utf-16-le')


def token(kind, body):
    return bytes([kind]) + struct.pack('<H', len(body)) + body


def done(kind=0xFD, status=0, count=0):
    return struct.pack('<BHHQ', kind, status, 0, count)


def error(message):
    return token(0xAA, struct.pack('<iBB', 50000, 1, 16) + struct.pack('<H', len(message)) + message.encode('utf-16-le') + bvar('sqlite') + bvar('') + b'\1\0\0\0')


def typeof(values):
    values = [v for v in values if v is not None]
    if values and all(type(v) is int for v in values):
        return INT4 if all(-2 ** 31 <= v < 2 ** 31 for v in values) else INT8
    return FLOAT if values and all(type(v) in (int, float) for v in values) else TEXT


def encode(t, v):
    if v is None:
        return b'\xff\xff' if t[0] == 0xE7 else b'\0'
    if t[0] == 0x26:
        return bytes([t[1]]) + int(v).to_bytes(t[1], 'little', signed=True)
    if t[0] == 0x6D:
        return b'\x08' + struct.pack('<d', v)
    b = str(v).encode('utf-16-le')
    return struct.pack('<H', len(b)) + b


def result(names, rows, types=None, end=0xFD, more=0):
    types = types or [typeof([r[i] for r in rows]) for i in range(len(names))]
    meta = b''.join(struct.pack('<IH', 0, 9) + t + bvar(n) for n, t in zip(names, types))
    body = b''.join(b'\xd1' + b''.join(map(encode, types, r)) for r in rows)
    return b'\x81' + struct.pack('<H', len(names)) + meta + body + done(end, 0x10 | more, len(rows))


def typeinfo(d, p):
    n = 8 if d[p] == 0xE7 else 2
    return d[p:p + n], p + n


def value(d, p, t):
    if t[0] == 0xE7:
        n = struct.unpack_from('<H', d, p)[0]
        return (None, p + 2) if n == 0xFFFF else (d[p + 2:p + 2 + n].decode('utf-16-le'), p + 2 + n)
    n = d[p]
    return (int.from_bytes(d[p + 1:p + 1 + n], 'little', signed=True) if n else None), p + 1 + n


class Connection(socketserver.StreamRequestHandler):
    def handle(self):
        self.db = sqlite3.connect(DATABASE, timeout=30)
        self.table = None
        while True:
            parts = []
            while not parts or not status & 1:
                head = self.rfile.read(8)
                if len(head) < 8:
                    return
                kind, status, length = struct.unpack('>BBH', head[:4])
                parts.append(self.rfile.read(length - 8))
            try:
                with self.db:
                    reply = self.answer(kind, b''.join(parts))
            except Exception as e:
                reply = error(str(e)) + done(status=2)
            for i in range(0, len(reply), 4088):
                last = i + 4088 >= len(reply)
                chunk = reply[i:i + 4088]
                self.wfile.write(struct.pack('>BBHHBB', 4, last, len(chunk) + 8, 0, 1, 0) + chunk)

    def answer(self, kind, d):
        if kind == 0x12:
            options, body = [(0, bytes([15, 0, 7, 208, 0, 0])), (1, b'\2'), (2, b'\0'), (3, b'\0' * 4), (4, b'\0')], b''
            head = b''
            for option, data in options:
                head += struct.pack('>BHH', option, 26 + len(body), len(data))
                body += data
            return head + b'\xff' + body
        if kind == 0x10:
            ack = token(0xAD, b'\1\x74\0\0\4' + bvar('SQLite') + bytes([15, 0, 7, 208]))
            return ack + token(0xE3, b'\7\5' + COLLATION + b'\0') + done()
        if kind == 0x06:
            return done(status=0x20)
        if kind == 0x07:
            return self.bulk(d)
        p = struct.unpack_from('<I', d)[0]
        if kind == 0x03:
            return self.call(d, p)
        text = d[p:].decode('utf-16-le')
        bulk = re.search(r'FMTONLY ON select \* from (\S+)', text)
        if bulk:
            columns = self.db.execute('pragma table_info("%s")' % bulk.group(1).strip('[]')).fetchall()
            types = [INT8 if 'INT' in c[2].upper() else TEXT for c in columns]
            collations = [(c[0] + 1, c[1], None, 'Korean_Wansung_CI_AS' if t == TEXT else None) for c, t in zip(columns, types)]
            return (result(['trancount'], [(0,)], more=1) + result([c[1] for c in columns], [], types, more=1)
                    + result(['colid', 'name', 'tds_collation', 'collation_name'], collations, [INT4, TEXT, TEXT, TEXT]))
        if text.lower().startswith('insert bulk '):
            self.table = text.split()[2].strip('[]')
            return done()
        cursor = self.db.execute(text)
        if cursor.description:
            return result([c[0] for c in cursor.description], cursor.fetchall())
        return done(status=0x10, count=max(cursor.rowcount, 0))

    def call(self, d, p):
        n = struct.unpack_from('<H', d, p)[0]
        name = d[p + 2:p + 2 + 2 * n].decode('utf-16-le')
        p += 4 + 2 * n
        params = []
        while p < len(d):
            pname = d[p + 1:p + 1 + 2 * d[p]].decode('utf-16-le')
            output = d[p + 1 + 2 * d[p]] & 1
            t, p = typeinfo(d, p + 2 + 2 * d[p])
            v, p = value(d, p, t)
            params.append((pname, output, t, v))
        args = {pname[1:]: v for pname, output, t, v in params}
        inputs = ', '.join(':' + pname[1:] for pname, output, t, v in params if not output)
        reply, status, outputs = b'', 0, {}
        for sql in PROCS[name]:
            cursor = self.db.execute(sql.format(inputs), args)
            if not cursor.description:
                status = cursor.rowcount
            elif any(output for pname, output, t, v in params):
                outputs = dict(zip([c[0] for c in cursor.description], cursor.fetchone()))
            else:
                reply += result([c[0] for c in cursor.description], cursor.fetchall(), end=0xFF, more=1)
        reply += b'\x79' + struct.pack('<i', status)
        for i, (pname, output, t, v) in enumerate(params):
            if output:
                reply += b'\xac' + struct.pack('<H', i) + bvar(pname) + b'\1' + struct.pack('<IH', 0, 0) + t + encode(t, outputs.get(pname[1:]))
        return reply + done(0xFE)

    def bulk(self, d):
        names, types, p = [], [], 3
        for _ in range(struct.unpack_from('<H', d, 1)[0]):
            t, p = typeinfo(d, p + 6)
            names.append(d[p + 1:p + 1 + 2 * d[p]].decode('utf-16-le'))
            types.append(t)
            p += 1 + 2 * d[p]
        rows = []
        while d[p] == 0xD1:
            p, row = p + 1, []
            for t in types:
                v, p = value(d, p, t)
                row.append(v)
            rows.append(row)
        sql = 'insert into "%s" ("%s") values (%s)' % (self.table, '", "'.join(names), ', '.join('?' * len(names)))
        self.db.executemany(sql, rows)
        return done(status=0x10, count=len(rows))


if __name__ == '__main__':
    DATABASE = sys.argv[1]
    db = sqlite3.connect(DATABASE)
    if not db.execute('select count(*) from sqlite_master').fetchone()[0]:
        db.executescript(open(SCHEMA, encoding='utf-8').read())
    db.close()
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer.daemon_threads = True
    socketserver.ThreadingTCPServer(('127.0.0.1', int(sys.argv[2]) if len(sys.argv) > 2 else 1433), Connection).serve_forever()
