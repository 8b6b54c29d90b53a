# Makes the SQLite files the game ships (see InventoryDB.cs). Item ids come from the AllItems enum in src/,
# so run it again whenever AllItems changes: python3 Assets/StreamingAssets/make_data.py [SRC_DIR]
import glob, os, re, sqlite3, sys

here = os.path.dirname(os.path.abspath(__file__))
src = sys.argv[1] if len(sys.argv) > 1 else os.path.join(here, "..", "..", "src")
code = "".join(open(f, encoding="utf-8-sig").read() for f in glob.glob(os.path.join(src, "**", "*.cs"), recursive=True))
body = re.search(r"enum\s+AllItems[^{]*\{(.*?)\}", re.sub(r"//[^\n]*|/\*.*?\*/", "", code, flags=re.S), re.S).group(1)
ids, value = {}, -1
for member in filter(None, (m.strip() for m in body.split(","))):
    name, _, expr = (s.strip() for s in member.partition("="))
    value = (ids[expr] if expr in ids else int(expr, 0)) if expr else value + 1
    ids[name] = value
names = {v: k for k, v in reversed(list(ids.items()))}

# result item -> [(ingredient, count)]; the craft list's workbench: 0 = none, 1 = Workbench.WorkDesk
craft = {
    "SharpStone": [("Stone", 1)], "Axe": [("SharpStone", 1), ("Wood", 2)], "PrimalStick": [("Wood", 1)],
    "WoodenAxe": [("Wood", 3), ("Stone", 2)], "WoodenPickaxe": [("Wood", 3), ("Stone", 3)],
    "WoodenSpear": [("Wood", 2), ("SharpStone", 1)], "Torch": [("Wood", 2)], "Campfire": [("Wood", 5), ("Stone", 3)],
    "Bow": [("Wood", 3)], "MakeshiftWoodenArrows": [("Wood", 1), ("Stone", 1)], "Fishhook": [("Stone", 1)],
    "FishingRod": [("Wood", 2), ("Fishhook", 1)], "Tent": [("Wood", 6)], "WorkDesk": [("Wood", 10), ("Stone", 5)],
    "Planks": [("Wood", 2)], "Bench": [("Planks", 3)], "Door": [("Planks", 4)], "Wall": [("Planks", 6)],
    "Roof": [("Planks", 4)],
}
workbench = {"Planks": 1, "Bench": 1, "Door": 1, "Wall": 1, "Roof": 1}
cook = {"RoastedMeat": [("Meat", 1)], "Fried_Fish_OLD": [(names[11], 1)], "FreshWater": [("Water", 1)],
        "Juice": [("Watermelon", 1)]}

RECORD = '("id" integer primary key not null, "name" varchar, "count" integer, "durability" integer, "pickuped" integer)'

def item_id(name):
    assert 0 < ids[name] < 124, name  # an inventory item (1..123), so DB_Core.NameToId finds it
    return ids[name]

def make(file, tables={}, craft_list=None):
    path = os.path.join(here, file)
    if os.path.exists(path):
        os.remove(path)
    db = sqlite3.connect(path)
    for table, rows in tables.items():
        db.execute('create table "%s" %s' % (table, RECORD))
        for name, count in rows:
            db.execute('insert into "%s" values (?, ?, ?, 0, 0)' % table, (item_id(name), name, count))
    if craft_list is not None:
        db.execute('create table "CraftRecord" ("id" integer primary key not null, "workbench" integer)')
        db.executemany('insert into "CraftRecord" values (?, ?)', [(item_id(n), workbench.get(n, 0)) for n in craft_list])
    db.commit()
    db.close()

make("ForestSurvivior_Inventory", {"InventoryDB_Record": []})
make("TutorialInventory", {"InventoryDB_Record": []})
make("ForestSurvivior_Craft3", craft)
make("ForestSurvivior_Cook", cook)
make("craft", craft_list=craft)
