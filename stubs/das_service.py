#!/usr/bin/env python3
"""Stand-in für den DAS-Dienst von ixnovia (SOAP 1.1 über HTTP, Client: oblaDor.de.ixnovia.das.IxnoviaRequest).

Aufruf: das_service.py PORT [DATENDATEI]   (lauscht nur auf 127.0.0.1; Pfad beliebig)
- Jeder Aufruf verlangt Basic-Authentifizierung (sonst 401 mit Challenge; WebServices.GetWebService meldet sich mit Credentials und PreAuthenticate an).
- RequestAuth: meldet den angemeldeten Benutzer.
- IsValidUser: der Lizenzserver lehnt IMMER ab (statuscode Failed, error_code 100 = Kunde unbekannt).
- GetNewMandateID: vergibt fortlaufend neue Mandanten-IDs ab 25 (kleinere weist WebServices zurück).
- WriteBookingData: nimmt das Export-Log (NexusSessionDataSet/tabExportLog) an und bewahrt es auf,
  im Speicher oder in der DATENDATEI (JSON); Antwort booking_count (Zeilen) und booking_value (Buchungen).
- ReadBookingData: liefert die bewahrten Zeilen des Kunden/Produkts/Mandanten (und der WebObjectID,
  wenn nicht -1), deren BookingDate im angefragten Zeitraum liegt, im Layout, das GetBillingInfo liest.
"""
import base64, datetime, json, os, sys, threading
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
NS = "http://das.dataexchange.example/"
ROW_FIELDS = ["MandateID", "WebObjectID", "ExportMonth", "ExportYear", "BookingDate", "BookingTypeID", "ExportedBookings"]

lock = threading.Lock()
data_file = sys.argv[2] if len(sys.argv) > 2 else None
data = {"last_mandate_id": 24, "bookings": []}
if data_file and os.path.exists(data_file):
    with open(data_file, encoding="utf-8") as f:
        data = json.load(f)


def save():
    if data_file:
        with open(data_file, "w", encoding="utf-8") as f:
            json.dump(data, f)


def result(status, **items):
    body = "".join("<%s>%s</%s>" % (k, escape(str(v)), k) for k, v in items.items())
    return '<?xml version="1.0" encoding="utf-8"?><result><statuscode>%s</statuscode>%s</result>' % (status, body)


def now():
    return datetime.datetime.now(datetime.timezone.utc).strftime("%Y-%m-%dT%H:%M:%SZ")


def request_auth(a, user):
    return result("OK", user=user, server_time=now())


def is_valid_user(a, user):
    return result("Failed", error_code=100, server_time=now())


def get_new_mandate_id(a, user):
    with lock:
        data["last_mandate_id"] += 1
        save()
        return result("OK", MandateID=data["last_mandate_id"])


def write_booking_data(a, user):
    try:
        rows = []
        for log in ET.fromstring(a["bookingdata"]).iter("tabExportLog"):
            row = {k: int(log.findtext(k)) for k in ROW_FIELDS if k != "BookingDate"}
            row["BookingDate"] = log.findtext("BookingDate")[:10]  # Kalendertag wie gesendet (datetime-Spalte)
            datetime.date.fromisoformat(row["BookingDate"])
            row.update(customerid=int(a["customerid"]), productid=a["productid"])
            rows.append(row)
    except (ET.ParseError, TypeError, ValueError) as e:
        return result("Failed", error_code="Abrechnungsdaten nicht lesbar: %s" % e)
    with lock:
        data["bookings"].extend(rows)
        save()
    return result("OK", booking_count=len(rows), booking_value=sum(r["ExportedBookings"] for r in rows))


def read_booking_data(a, user):
    customer, product, mandate, web_object = int(a["customerid"]), a["productid"], int(a["mandateid"]), int(a["webobjectid"])
    date_from, date_to = a["datefrom"][:10], a["dateto"][:10]
    with lock:
        rows = [r for r in data["bookings"] if r["customerid"] == customer and r["productid"] == product
                and r["MandateID"] == mandate and (web_object == -1 or r["WebObjectID"] == web_object)
                and date_from <= r["BookingDate"] <= date_to]
    out = ['<?xml version="1.0" encoding="utf-8"?><result><statuscode>OK</statuscode>',
           "<customerid>%d</customerid><productid>%s</productid><mandateid>%d</mandateid><webobjectid>%d</webobjectid>"
           % (customer, escape(product), mandate, web_object)]
    for r in rows:
        out.append("<tabExportLog>" + "".join(
            "<%s>%s</%s>" % (k, r[k] + "T00:00:00" if k == "BookingDate" else r[k], k) for k in ROW_FIELDS) + "</tabExportLog>")
    out.append("</result>")
    return "".join(out)


OPERATIONS = {"RequestAuth": request_auth, "IsValidUser": is_valid_user, "GetNewMandateID": get_new_mandate_id,
              "WriteBookingData": write_booking_data, "ReadBookingData": read_booking_data}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def send(self, code, body, extra=()):
        raw = body.encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(raw)))
        for k, v in extra:
            self.send_header(k, v)
        self.end_headers()
        self.wfile.write(raw)

    def fault(self, code, text):
        self.send(500, '<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="%s"><soap:Body><soap:Fault>'
                       "<faultcode>soap:%s</faultcode><faultstring>%s</faultstring></soap:Fault></soap:Body></soap:Envelope>"
                  % (SOAP, code, escape(text)))

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        auth = self.headers.get("Authorization", "")
        if not auth.startswith("Basic "):
            self.send(401, "", [("WWW-Authenticate", 'Basic realm="DAS"')])
            return
        user = base64.b64decode(auth[6:]).decode("utf-8", "replace").split(":", 1)[0]
        try:
            call = ET.fromstring(body).find("{%s}Body" % SOAP)[0]
        except (ET.ParseError, TypeError, IndexError):
            self.fault("Client", "Kein SOAP-Aufruf")
            return
        name = call.tag.replace("{%s}" % NS, "")
        if name not in OPERATIONS:
            self.fault("Client", "Unbekannte Methode: " + name)
            return
        args = {c.tag.replace("{%s}" % NS, ""): (c.text or "") for c in call}
        try:
            answer = OPERATIONS[name](args, user)
        except (KeyError, ValueError) as e:
            self.fault("Client", "Fehlender oder falscher Parameter: %s" % e)
            return
        self.send(200, '<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="%s"><soap:Body>'
                       '<%sResponse xmlns="%s"><%sResult>%s</%sResult></%sResponse></soap:Body></soap:Envelope>'
                  % (SOAP, name, NS, name, escape(answer), name, name))

    def log_message(self, *a):
        pass


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
