#!/usr/bin/env python3
"""Stand-in für die NIST-Zeitserver (Daytime-Protokoll RFC 867 im NIST-Format), gefragt von oblaDor.DateTime.GetNISTTime.

Aufruf: nist_daytime.py PORT [HEALTH]   (lauscht nur auf 127.0.0.1)
Jede Verbindung bekommt eine Zeile für die aktuelle UTC-Zeit und wird geschlossen:
  JJJJJ YR-MO-DA HH:MM:SS TT L H msADV UTC(NIST) *
JJJJJ = Modifiziertes Julianisches Datum, TT = 00 (US-Normalzeit) oder 50 (US-Sommerzeit), L = 0 (keine Schaltsekunde),
H = Health-Kennzeichen (0 = in Ordnung; mit HEALTH ein anderer Wert), msADV = 0.0 (kein Laufzeitvorhalt).
"""
import datetime, socketserver, sys

HEALTH = int(sys.argv[2]) if len(sys.argv) > 2 else 0
MJD_EPOCH = datetime.date(1858, 11, 17)


def us_dst(day):
    """US-Sommerzeit: vom zweiten Sonntag im März bis vor den ersten Sonntag im November."""
    start = datetime.date(day.year, 3, 8 + (6 - datetime.date(day.year, 3, 8).weekday()) % 7)
    end = datetime.date(day.year, 11, 1 + (6 - datetime.date(day.year, 11, 1).weekday()) % 7)
    return start <= day < end


class Handler(socketserver.BaseRequestHandler):
    def handle(self):
        t = datetime.datetime.now(datetime.timezone.utc)
        line = "\n%05d %s %02d 0 %d %.1f UTC(NIST) *\n" % (
            (t.date() - MJD_EPOCH).days, t.strftime("%y-%m-%d %H:%M:%S"), 50 if us_dst(t.date()) else 0, HEALTH, 0.0)
        self.request.sendall(line.encode("ascii"))


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


Server(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
