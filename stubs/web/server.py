#!/usr/bin/env python3
"""Stand-in for the client system's web server that ClientMap polls and sends commands to, and for the
push receiver that DriverWebPush posts to.  Usage: python3 server.py DATAFILE [PORT]  (127.0.0.1:8088)

GET /?usr=<id>      the data file's lines (Drivers:, Markers:, Alarms:, Zones:, History:, Settings:,
                    ObjectTracks:) this user has not had yet: all of them on its first poll (or after 3 s
                    without one), later only new or changed lines, so edits to the file arrive as updates.
GET /cmd?usr=<id>&c=addZone&p=lat,lng,...,name  adds the zone to the file's Zones: line, answers OK
                    &c=delZone&p=<polygonID>     removes it, answers OK (ERR when there is none)
                    &c=showObjectFilter, &c=showHistoryFilter  answer OK
POST (any path)     prints the form fields event_id, user_id, object_id and answers OK (200).
"""
import sys
import threading
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs, quote

DATA = sys.argv[1]
PORT = int(sys.argv[2]) if len(sys.argv) > 2 else 8088
LOCK = threading.Lock()
SENT = {}  # usr -> (time of its last poll, the file's lines it has had)


def read_lines():
    with open(DATA, encoding='utf-8') as f:
        return [line.rstrip('\r\n') for line in f if line.strip()]


def write_lines(lines):
    with open(DATA, 'w', encoding='utf-8') as f:
        f.write('\n'.join(lines) + '\n')


def zones_of(lines):
    """Index of the Zones: line (added when missing) and its zones, each 'lat;lng;...;polygonID;name'."""
    for i, line in enumerate(lines):
        if line.startswith('Zones:'):
            return i, [z for z in line[len('Zones:'):].strip().split('|') if z.strip()]
    lines.append('Zones:')
    return len(lines) - 1, []


def command(c, p):
    if c in ('showObjectFilter', 'showHistoryFilter'):
        return 'OK'
    lines = read_lines()
    i, zones = zones_of(lines)
    if c == 'addZone':
        fields = p.split(',')
        points, name = fields[:-1], fields[-1]
        if not points or len(points) % 2:
            return 'ERR'
        new_id = max([int(z.split(';')[-2]) for z in zones] + [0]) + 1
        zones.append(';'.join(points + [str(new_id), quote(name, safe='')]))
    elif c == 'delZone':
        kept = [z for z in zones if z.split(';')[-2] != p]
        if len(kept) == len(zones):
            return 'ERR'
        zones = kept
    else:
        return 'ERR'
    lines[i] = 'Zones:' + '|'.join(zones)
    write_lines(lines)
    return 'OK'


class Handler(BaseHTTPRequestHandler):
    def answer(self, text):
        body = text.encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain; charset=utf-8')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        url = urlsplit(self.path)
        query = parse_qs(url.query)
        usr = query.get('usr', [''])[0]
        with LOCK:
            if url.path == '/cmd':
                c, p = query.get('c', [''])[0], query.get('p', [''])[0]
                result = command(c, p)
                print('command from user %s: %s %s -> %s' % (usr, c, p, result), flush=True)
                return self.answer(result)
            lines = read_lines()
            last, had = SENT.get(usr, (0, set()))
            if time.time() - last > 3:
                had = set()
            SENT[usr] = (time.time(), set(lines))
        self.answer('\n'.join(line for line in lines if line not in had))

    def do_POST(self):
        length = int(self.headers.get('Content-Length', 0))
        form = parse_qs(self.rfile.read(length).decode('utf-8'))
        print('push: ' + ', '.join('%s=%s' % (k, form.get(k, [''])[0]) for k in ('event_id', 'user_id', 'object_id')), flush=True)
        self.answer('OK')

    def log_message(self, format, *args):
        pass


if __name__ == '__main__':
    print('serving %s on http://127.0.0.1:%d/' % (DATA, PORT), flush=True)
    ThreadingHTTPServer(('127.0.0.1', PORT), Handler).serve_forever()
