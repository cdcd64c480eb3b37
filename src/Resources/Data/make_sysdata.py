#!/usr/bin/env python3
# Builds sysdata.bytes (the config blob that com/game/data/SysDataRead.cs parses) from sysdata.json.
# Table order and each row's fields and their read forms are taken from SysDataRead.cs itself, so
# sysdata.json only lists the tables that hold rows; every other table is written empty.
# Run by hand from this folder: python3 make_sysdata.py
import json, os, re, struct

here = os.path.dirname(os.path.abspath(__file__))
reader = os.path.join(here, '..', '..', 'com', 'game', 'data', 'SysDataRead.cs')

tables = []
name = None
for line in open(reader, encoding='utf-8'):
    s = line.strip()
    m = re.match(r'^//(\w+)$', s)
    if m:
        name = m.group(1)
    elif re.match(r'var vo = new \w+\(\);', s):
        tables.append((name, []))
    else:
        m = re.match(r'vo\.(\w+) = (?:proto_util|DataRead_Ex)\.(\w+)\(ms\);', s)
        if m:
            tables[-1][1].append((m.group(1), m.group(2)))

SCALAR = {'readUByte': '>B', 'readBool': '>B', 'readUShort': '>H', 'readInt': '>i', 'readUInt': '>I', 'readULong': '>Q'}
LOOP = {'readLoopInt': ('readInt', 1), 'readLoopInt2': ('readInt', 2), 'readLoopUInt': ('readUInt', 1),
        'readLoopUInt2': ('readUInt', 2), 'readLoopUInt3': ('readUInt', 3), 'readLoopUShort': ('readUShort', 1),
        'readLoopString': ('readString', 1)}


def put(out, form, value):
    if form == 'readString':
        if not isinstance(value, str):
            raise SystemExit('sysdata.json: %r should be a string' % (value,))
        b = value.encode('utf-8')
        out += struct.pack('>H', len(b)) + b
    elif form in SCALAR:
        out += struct.pack(SCALAR[form], int(value))
    else:
        item, depth = LOOP[form]
        put_loop(out, item, depth, value)


def put_loop(out, item, depth, value):
    out += struct.pack('>H', len(value))
    for v in value:
        if depth == 1:
            put(out, item, v)
        else:
            put_loop(out, item, depth - 1, v)


def blank(form):
    return '' if form == 'readString' else (0 if form in SCALAR else [])


source = json.load(open(os.path.join(here, 'sysdata.json'), encoding='utf-8'))
known = set(t for t, _ in tables)
for t in source:
    if t not in known:
        raise SystemExit('sysdata.json: no table named ' + t + ' in SysDataRead.cs')

out = bytearray()
for table, fields in tables:
    rows = source.get(table, [])
    put(out, 'readString', table)
    out += struct.pack('>H', len(rows))
    names = set(f for f, _ in fields)
    for row in rows:
        for k in row:
            if k not in names:
                raise SystemExit('sysdata.json: ' + table + ' has no field ' + k)
        if 'unikey' not in row:
            row = dict(row, unikey=row.get('id'))
        for f, form in fields:
            put(out, form, row.get(f, blank(form)))

open(os.path.join(here, 'sysdata.bytes'), 'wb').write(out)
print('%d tables, %d rows, %d bytes' % (len(tables), sum(len(r) for r in source.values()), len(out)))
