#!/usr/bin/env python3
"""Writes the game's tables, Assets/Resources/NAME.bytes, from tools/tables.json.

Layout (as Table.Manager and Table.Loader read it, little-endian):
  uint32 version, uint16 row length    (Table.TableHeader)
  int32 row count
  the rows, each `row length` bytes, in the field order of the record's Load
  then the data the rows point at by absolute position in the file:
    a string is its int32 position, the text being UTF-8 ending with a zero byte;
    a list is int32 count and int32 position of its elements (Table.RepeatHeader),
    the elements lying one after another there.
Usage: python3 tools/make_tables.py
"""
import json
import os
import struct

# Field types: "I" uint32, "i" int32, "B" byte, "s" string, "I*"/"i*" list of numbers,
# [fields] a list of records (a Binary holding one List<T>), (fields) a record inside the row.
SCHEMAS = {
    "item_proto": (937199125, [("itemid", "I"), ("itemName", "s"), ("itemIcon", "s"), ("itemType", "B"),
                               ("itemDesc", "s"), ("subType", "B"), ("canUse", "B"), ("param1", "I"),
                               ("param2", "I")]),
    "shop_proto": (138529512, [("shopid", "I"), ("shopClass", "B"), ("itemId", "I"), ("itemPrice", "I")]),
    "function_proto": (1205447932, [("functionid", "I"), ("itemName", "s"), ("itemIcon", "s"), ("itemType", "B"),
                                    ("itemDesc", "s"), ("param1", "I"), ("param2", "I"), ("param3", "I"),
                                    ("param4", "I")]),
    "calsadex_proto": (3654768724, [("miaoid", "I"), ("modleRes", "s"), ("texRes", "s"), ("miaoIcon", "s")]),
    "calsadexstate_proto": (4085807235, [("stateid", "I"), ("stateName", "s"), ("stateDes", "s")]),
    "randname_proto": (4085807235, [("nameid", "I"), ("namepart1", "s"), ("namepart2", "s")]),
    "idlestate_proto": (1763894754, [("idlestateid", "I"),
                                     ("idleStandDataList", [("standid", "i"), ("percent", "I"), ("duration", "I"),
                                                            ("idlist", "I*")])]),
    "standlist_proto": (458096021, [("standrid", "I"), ("standName", "s"), ("mainacid", "i"), ("percent", "I")]),
    "mainaction_proto": (1816900369, [("mainacid", "I"), ("standName", "s"),
                                      ("actionDataList", [("subacid", "i"), ("actionParam1", "I"),
                                                          ("actionParam2", "I")])]),
    "subaction_proto": (2244872935, [("actionid", "I"), ("standName", "s"), ("actionName", "s"),
                                     ("actionType", "B"), ("reverseType", "B"), ("BlendTime", "i"),
                                     ("starTime", "i"), ("endTime", "i"), ("wrapMode", "B"),
                                     ("actionEventList", [("trigerTime", "i"), ("eventCode", "B"),
                                                          ("paramvec", "i*")])]),
    "inputaction_proto": (84539413, [("inputid", "I"), ("mainActId", "I"), ("objPrefab", "s"), ("objPos", "s"),
                                     ("objPosition", (("x", "I"), ("z", "I"))), ("duration", "I"),
                                     ("standId", "B")]),
    "duiying_proto": (493378320, [("mappingid", "I"), ("mappingValue", "s")]),
}


def size_of(fields):
    total = 0
    for _, kind in fields:
        if isinstance(kind, tuple):
            total += size_of(kind)
        elif isinstance(kind, list) or kind.endswith("*"):
            total += 8
        elif kind == "s":
            total += 4
        else:
            total += struct.calcsize("<" + kind)
    return total


def write_record(buf, pos, fields, row):
    """Writes the row's fixed part at pos; strings and list elements go to the end of buf."""
    for name, kind in fields:
        value = row[name]
        if isinstance(kind, tuple):
            write_record(buf, pos, kind, value)
            pos += size_of(kind)
        elif kind == "s":
            struct.pack_into("<i", buf, pos, len(buf))
            buf += value.encode("utf-8") + b"\0"
            pos += 4
        elif isinstance(kind, list) or kind.endswith("*"):
            step = size_of(kind) if isinstance(kind, list) else struct.calcsize("<" + kind[0])
            start = len(buf) if value else 0
            struct.pack_into("<ii", buf, pos, len(value), start)
            buf += bytes(step * len(value))
            for n, element in enumerate(value):
                if isinstance(kind, list):
                    write_record(buf, start + n * step, kind, element)
                else:
                    struct.pack_into("<" + kind[0], buf, start + n * step, element)
            pos += 8
        else:
            struct.pack_into("<" + kind, buf, pos, value)
            pos += struct.calcsize("<" + kind)


def make_table(version, fields, rows):
    row_size = size_of(fields)
    buf = bytearray(struct.pack("<IHi", version, row_size, len(rows)))
    first = len(buf)
    buf += bytes(row_size * len(rows))
    for n, row in enumerate(rows):
        write_record(buf, first + n * row_size, fields, row)
    return bytes(buf)


def main():
    here = os.path.dirname(os.path.abspath(__file__))
    with open(os.path.join(here, "tables.json"), encoding="utf-8") as f:
        tables = json.load(f)
    out = os.path.join(here, "..", "Assets", "Resources")
    os.makedirs(out, exist_ok=True)
    for name, (version, fields) in SCHEMAS.items():
        with open(os.path.join(out, name + ".bytes"), "wb") as f:
            f.write(make_table(version, fields, tables[name]))
        print("%s.bytes: %d rows" % (name, len(tables[name])))


if __name__ == "__main__":
    main()
