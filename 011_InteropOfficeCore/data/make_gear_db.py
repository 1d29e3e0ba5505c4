# Builds gear.db (the worm-gear standard tables) from shared/data/worm-gear.
# Tables the shared data lacks are created with their columns and no rows.
import csv, os, sqlite3, sys

src = sys.argv[1] if len(sys.argv) > 1 else os.path.join(os.path.dirname(__file__), '../../../shared/data/worm-gear')
out = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'gear.db')
# Key columns are REAL (numeric comparison); value columns have no type, so a cell may hold the text '-'.
grades = ['"5"', '"6"', '"7"', '"8"', '"9"']
keys = {
    'W1_Fp': ['L'], 'W1_Fr': ['d2', 'Mmax'], 'W1_F2i': ['d2', 'Mmax'], 'W2_fh': ['Mmax'], 'W2_fhL': ['Mmax'],
    'W2_fpx': ['Mmax'], 'W2_fpxL': ['Mmax'], 'W2_fr': ['d1', 'Mmax'], 'W2_fpt': ['d2', 'Mmax'], 'W2_ff1': ['Mmax'],
    'W3_ff2': ['d2', 'Mmax'], 'W3_fa': ['a'], 'W3_fx': ['a'], 'W3_fE': ['b2'], 'W2_Ts1': ['Mmax'],
    'W2_Ts2': ['d2', 'Mmax'], 'Wx_Ess1_deta': ['a', 'Mmax'],
}
if os.path.exists(out):
    os.remove(out)
db = sqlite3.connect(out)
db.execute('CREATE TABLE Basic_Worm (ID INTEGER PRIMARY KEY, m REAL, d1 REAL, z1 INTEGER)')
db.execute('CREATE TABLE Wx_jnmin (ID INTEGER PRIMARY KEY, w REAL, ' + ', '.join('"%s"' % c for c in 'hgfedcba') + ')')
for name, cols in keys.items():
    db.execute('CREATE TABLE %s (ID INTEGER PRIMARY KEY, %s, %s)' % (name, ', '.join('"%s" REAL' % c for c in cols), ', '.join(grades)))
for name in ('Basic_Worm', 'Wx_jnmin'):
    with open(os.path.join(src, name + '.csv'), encoding='utf-8') as f:
        rows = list(csv.reader(f))
    db.executemany('INSERT INTO %s VALUES (%s)' % (name, ','.join('?' * len(rows[0]))), [[float(v) for v in r] for r in rows[1:]])
db.commit()
db.execute('VACUUM')
db.close()
