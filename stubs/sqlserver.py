#!/usr/bin/env python3
# Stand-in for SQL Server, which can't be had here: a TDS server on 127.0.0.1:1433 that loads the
# T-SQL schema named on its command line and runs its stored procedures in an in-memory SQLite database.
import re, socket, sqlite3, struct, sys, threading

db = sqlite3.connect(':memory:', check_same_thread=False, isolation_level=None)
lock = threading.Lock()
procs = {}
for batch in re.split(r'^GO\s*$', open(sys.argv[1]).read(), flags=re.M):
    m = re.match(r'\s*CREATE PROCEDURE (\w+).*?\bAS\b(.*)', batch, re.S)
    if m:
        procs[m[1]] = m[2]
    elif batch.strip():
        db.execute(batch.replace('int IDENTITY(1,1)', 'INTEGER'))
collation = bytes.fromhex('0904d00034')


def text(s, size='B', unit=1):
    return struct.pack('<' + size, unit * len(s)) + s.encode('utf-16le')


def done(kind, status, count=0):
    return struct.pack('<BHHQ', kind, status, 0, count)


def call(data):
    i = struct.unpack_from('<I', data)[0]
    n = struct.unpack_from('<H', data, i)[0]
    name = data[i + 2:i + 2 + 2 * n].decode('utf-16le')
    i += 4 + 2 * n
    params = {}
    while i < len(data):
        n = data[i]
        key = data[i + 3:i + 1 + 2 * n].decode('utf-16le')
        status, kind = data[i + 1 + 2 * n:i + 3 + 2 * n]
        i += 3 + 2 * n
        if kind == 0x26:
            n = data[i + 1]
            value = int.from_bytes(data[i + 2:i + 2 + n], 'little', signed=True) if n else None
            i += 2 + n
        else:
            n = struct.unpack_from('<H', data, i + 7)[0]
            value = None if n == 0xFFFF else data[i + 9:i + 9 + n].decode('utf-16le')
            i += 9 + n % 0xFFFF
        if not status & 2:
            params[key] = value
    try:
        with lock:
            cursor = db.execute(procs[name], params)
            rows = cursor.fetchall()
    except Exception as error:
        body = struct.pack('<IBB', 50000, 1, 16) + text(str(error), 'H') + text('sqlserver') + text(name) + struct.pack('<I', 1)
        return b'\xaa' + struct.pack('<H', len(body)) + body + done(0xFE, 2)
    out = b''
    if cursor.description:
        ints = [isinstance(value, int) for value in rows[0]] if rows else [False] * len(cursor.description)
        out = b'\x81' + struct.pack('<H', len(ints))
        for column, number in zip(cursor.description, ints):
            out += bytes(4) + b'\x01\x00' + (b'\x26\x04' if number else b'\xe7\x40\x1f' + collation) + text(column[0])
        for row in rows:
            out += b'\xd1'
            for value, number in zip(row, ints):
                out += b'\x04' + struct.pack('<i', value) if number else text(value, 'H', 2)
    return out + done(0xFF, 0x10, len(rows) if cursor.description else cursor.rowcount) + b'\x79' + bytes(4) + done(0xFE, 0)


def serve(connection):
    with connection:
        while True:
            kind, data = 0, b''
            while True:
                head = connection.recv(8, socket.MSG_WAITALL)
                if len(head) < 8:
                    return
                kind, status, length = struct.unpack('>BBH', head[:4])
                data += connection.recv(length - 8, socket.MSG_WAITALL)
                if status & 1:
                    break
            if kind == 0x12:
                out = bytes([0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 255]) + bytes(6) + b'\x02'
            elif kind == 0x10:
                ack = b'\x01\x74\x00\x00\x04' + text('sqlserver') + bytes(4)
                out = b'\xad' + struct.pack('<H', len(ack)) + ack + b'\xe3\x08\x00\x07\x05' + collation + b'\x00' + done(0xFD, 0)
            else:
                out = call(data)
            for i in range(0, len(out), 4088):
                part = out[i:i + 4088]
                connection.sendall(struct.pack('>BBHI', 4, i + 4088 >= len(out), len(part) + 8, 0) + part)


server = socket.create_server(('127.0.0.1', 1433))
while True:
    threading.Thread(target=serve, args=(server.accept()[0],), daemon=True).start()
