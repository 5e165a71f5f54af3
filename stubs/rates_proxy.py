#!/usr/bin/env python3
"""Stand-in for the Bundesbank statistic download (EZB-Referenzkurse) reached through an HTTP proxy.

ELODatevCommunicator (Currencies.cs) fetches
  https://www.bundesbank.de/statistic-rmi/StatisticDownload?tsId=BBEX3.D.<CUR>.EUR.BB.AC.000&its_csvFormat=de&its_fileFormat=csv&mode=its
through the proxy of its settings (ProxyIP/ProxyPort). This script is that proxy: it answers CONNECT
www.bundesbank.de:443, ends TLS with a self-signed certificate (CN/SAN www.bundesbank.de) made with openssl
at start, and serves the time series in the Bundesbank CSV layout (German format: ';', decimal comma,
5 header lines, one row per calendar day, '.' + "Kein Wert vorhanden" for days without a rate),
computed from a rates data file with rows  date;currency;rate  (e.g. 2024-01-02;USD;1.0956).
Plain proxied GETs (absolute URI http://www.bundesbank.de/...) are served the same way.
Other hosts are refused (502): no network beyond this machine.

Usage: python3 rates_proxy.py <port> <rates.csv>     (listens on 127.0.0.1 only)
"""
import datetime
import os
import re
import socketserver
import ssl
import subprocess
import sys
import tempfile
from http.server import BaseHTTPRequestHandler
from urllib.parse import parse_qs, urlsplit

HOST = "www.bundesbank.de"
PATH = "/statistic-rmi/StatisticDownload"
SERIES = re.compile(r"^BBEX3\.D\.([A-Z]{3})\.EUR\.BB\.AC\.000$")


def load_rates(path):
    """{currency: {date: rate-text}} from the data file (header and '#' lines skipped)."""
    rates = {}
    with open(path, encoding="utf-8") as f:
        for line in f:
            parts = [p.strip() for p in line.strip().split(";")]
            if len(parts) < 3 or parts[0].startswith("#") or parts[0].lower() == "date":
                continue
            day = datetime.date.fromisoformat(parts[0])
            float(parts[2])  # Kurs muss eine Zahl sein
            rates.setdefault(parts[1].upper(), {})[day] = parts[2]
    return rates


def make_tls_context():
    """Self-signed certificate for www.bundesbank.de, made with openssl into a temp dir."""
    with tempfile.TemporaryDirectory() as tmp:
        key, cert = os.path.join(tmp, "key.pem"), os.path.join(tmp, "cert.pem")
        subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "2",
                        "-keyout", key, "-out", cert, "-subj", "/CN=" + HOST,
                        "-addext", "subjectAltName=DNS:" + HOST],
                       check=True, stdout=subprocess.DEVNULL, stderr=subprocess.DEVNULL)
        context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
        context.load_cert_chain(cert, key)
    return context


def series_csv(ts_id, rates, stand):
    """The CSV of one time series as the Bundesbank delivers it with its_csvFormat=de."""
    match = SERIES.match(ts_id or "")
    if not match or match.group(1) not in rates:
        return "Diese Zeitreihe ist keine monatliche Zeitreihe oder ist nicht gültig oder nicht vorhanden.\r\n"
    cur = match.group(1)
    days = rates[cur]
    lines = [";%s;%s_FLAGS" % (ts_id, ts_id),
             ";Euro-Referenzkurs der EZB / 1 EUR = ... %s;" % cur,
             "Einheit;%s;" % cur,
             "Einheitenmultiplikator;Eins;",
             "Stand vom;%s Uhr;" % stand.strftime("%d.%m.%Y %H:%M:%S")]
    day, last = min(days), max(days)
    while day <= last:
        if day in days:
            lines.append("%s;%s;" % (day.isoformat(), days[day].replace(".", ",")))
        else:
            lines.append("%s;.;Kein Wert vorhanden" % day.isoformat())
        day += datetime.timedelta(days=1)
    return "\r\n".join(lines) + "\r\n"


class Site(BaseHTTPRequestHandler):
    """www.bundesbank.de: answers the statistic download (inside the TLS tunnel or as plain proxied GET)."""
    protocol_version = "HTTP/1.1"

    def do_GET(self):
        url = urlsplit(self.path)
        if url.path != PATH:
            return self.answer(404, "text/plain", "Seite nicht gefunden: " + url.path + "\r\n")
        query = parse_qs(url.query)
        first = lambda name: query.get(name, [""])[0]
        if first("its_fileFormat") != "csv" or first("its_csvFormat") not in ("", "de") or first("mode") != "its":
            return self.answer(400, "text/plain", "Nur its_fileFormat=csv, its_csvFormat=de, mode=its\r\n")
        body = series_csv(first("tsId"), self.server.rates, self.server.stand)
        self.answer(200, "text/csv; charset=UTF-8", body, first("tsId") + ".csv")

    def answer(self, status, content_type, text, filename=None):
        data = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        if filename:
            self.send_header("Content-Disposition", "attachment; filename=" + filename)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_request(self, code="-", size="-"):
        pass  # nur Fehler melden

    def log_message(self, fmt, *args):
        sys.stderr.write("rates_proxy: " + (fmt % args) + "\n")


class Proxy(Site):
    """The HTTP proxy: CONNECT to www.bundesbank.de:443 (TLS ended here) or absolute-URI GETs."""

    def do_CONNECT(self):
        host, _, port = self.path.rpartition(":")
        if host.lower() != HOST or port != "443":
            return self.answer(502, "text/plain", "Kein Zugang zu " + self.path + "\r\n")
        self.send_response(200, "Connection established")
        self.end_headers()
        self.wfile.flush()
        try:
            tls = self.server.tls.wrap_socket(self.connection, server_side=True)
        except (ssl.SSLError, OSError) as error:
            self.log_message("TLS: %s", error)
        else:
            Site(tls, self.client_address, self.server)
            tls.close()
        self.close_connection = True

    def do_GET(self):
        url = urlsplit(self.path)
        if url.scheme != "http" or (url.hostname or "").lower() != HOST:
            return self.answer(502, "text/plain", "Kein Zugang zu " + self.path + "\r\n")
        self.path = url.path + ("?" + url.query if url.query else "")
        Site.do_GET(self)


class Server(socketserver.ThreadingMixIn, socketserver.TCPServer):
    daemon_threads = True
    allow_reuse_address = True

    def handle_error(self, request, client_address):
        sys.stderr.write("rates_proxy: %s: %r\n" % (client_address, sys.exc_info()[1]))


def main():
    if len(sys.argv) != 3:
        sys.exit("Usage: python3 rates_proxy.py <port> <rates.csv>")
    server = Server(("127.0.0.1", int(sys.argv[1])), Proxy)
    server.rates = load_rates(sys.argv[2])
    server.stand = datetime.datetime.now()
    server.tls = make_tls_context()
    server.serve_forever()


if __name__ == "__main__":
    main()
