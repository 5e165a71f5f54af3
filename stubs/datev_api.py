#!/usr/bin/env python3
"""Stand-in for the DATEV API (DATEVconnect accounting/v1) of DATEV Rechnungswesen.

Start: datev_api.py PORT DATAFILE USER PASSWORD   (listens on 127.0.0.1:PORT only)
Base URL for the program: http://127.0.0.1:PORT/datev/api/

Serves from the JSON data file (clients -> fiscal_years -> item lists):
  accounting/v1/clients, .../clients/{id}/fiscal-years,
  .../fiscal-years/{id}/{debitors|creditors|accounts-payable|accounts-receivable|
      general-ledger-accounts|accounting-transaction-keys|terms-of-payment|cost-systems}
  .../accounts-payable/condense, .../accounts-receivable/condense (open items summed per
      account and document_field1), .../cost-systems/{id}/cost-centers,
  .../accounting-sequences (POST keeps a sequence; GET lists the kept ones),
  .../accounting-sequences/{id} and .../accounting-sequences/{id}/accounting-records.
Query: filter ("field ge|le|gt|lt|eq|ne value" joined by "and"), top, skip,
reference-date (sub lists with valid_from/valid_to), expand=all (else sub structures dropped).
Paths are case-insensitive. Every request needs Basic auth with USER and PASSWORD.
"""
import base64
import json
import sys
import uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

PORT, DATAFILE, USER, PASSWORD = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]
with open(DATAFILE, encoding="utf-8") as f:
    DATA = json.load(f)

PREFIX = "/datev/api/accounting/v1/"
FY_LISTS = {"debitors", "creditors", "accounts-payable", "accounts-receivable", "general-ledger-accounts",
            "accounting-transaction-keys", "terms-of-payment", "cost-systems", "accounting-sequences"}
CHILD_KEYS = {"fiscal_years", "cost_centers"} | {k.replace("-", "_") for k in FY_LISTS}


class ApiError(Exception):
    def __init__(self, status, error, description):
        super().__init__(description)
        self.status, self.error, self.description = status, error, description


def public(item):
    """Item without the child lists the data file nests in it."""
    return {k: v for k, v in item.items() if k not in CHILD_KEYS}


def find(items, item_id, what):
    for item in items:
        if str(item["id"]).lower() == item_id:
            return item
    raise ApiError(404, "not_found", "%s '%s' nicht gefunden." % (what, item_id))


def value_of(text):
    text = text.strip()
    if text.lower() in ("true", "false"):
        return text.lower() == "true"
    try:
        return float(text)
    except ValueError:
        return text.strip("'")


def apply_filter(items, expression):
    ops = {"eq": lambda a, b: a == b, "ne": lambda a, b: a != b, "ge": lambda a, b: a >= b,
           "le": lambda a, b: a <= b, "gt": lambda a, b: a > b, "lt": lambda a, b: a < b}
    for condition in expression.split(" and "):
        parts = condition.split(None, 2)
        if len(parts) != 3 or parts[1].lower() not in ops:
            raise ApiError(400, "invalid_filter", "Ungültige Filterbedingung: " + condition)
        field, op, wanted = parts[0], ops[parts[1].lower()], value_of(parts[2])

        def keep(item):
            if field not in item:
                raise ApiError(400, "invalid_filter", "Unbekanntes Feld im Filter: " + field)
            have = item[field]
            if isinstance(wanted, str):
                have = str(have)[:len(wanted)]  # Datum: 2024-03-01 gegen 2024-03-01T10:00:00
            return op(have, wanted)
        items = [i for i in items if keep(i)]
    return items


def condense(items):
    """Offene Posten je Konto und Belegfeld 1 zusammengefasst."""
    groups = {}
    for item in items:
        key = (item["account_number"], item.get("document_field1", ""))
        if key not in groups:
            groups[key] = dict(item, amount_debit=0, amount_credit=0, open_balance_of_item=0, is_condensed=True)
        g = groups[key]
        for f in ("amount_debit", "amount_credit", "open_balance_of_item"):
            g[f] = round(g[f] + item.get(f, 0), 2)
    for g in groups.values():
        g["is_cleared"] = g["open_balance_of_item"] == 0
    return list(groups.values())


def at_reference_date(item, day):
    def valid(sub):
        return sub.get("valid_from", "")[:10] <= day and (not sub.get("valid_to") or sub["valid_to"][:10] >= day)
    return {k: ([s for s in v if valid(s)] if isinstance(v, list) and v and isinstance(v[0], dict) else v)
            for k, v in item.items()}


def check_sequence(fiscal_year, seq):
    records = seq.get("accounting_records") or []
    if not records:
        raise ApiError(400, "invalid_request", "Der Buchungsstapel enthält keine Buchungssätze.")
    for n, r in enumerate(records, 1):
        date = str(r.get("date", ""))[:10]
        if not fiscal_year["begin"][:10] <= date <= fiscal_year["end"][:10]:
            raise ApiError(400, "invalid_request", "Buchungssatz %d: Datum %s liegt nicht im Wirtschaftsjahr." % (n, date))
        if not r.get("account_number") or not r.get("amount") or r.get("debit_credit_identifier") not in ("S", "H"):
            raise ApiError(400, "invalid_request", "Buchungssatz %d: Konto, Betrag und Soll/Haben sind Pflicht." % n)


class Handler(BaseHTTPRequestHandler):
    def log_message(self, *args):
        pass

    def answer(self, status, body, headers=()):
        data = json.dumps(body, ensure_ascii=False).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        for k, v in headers:
            self.send_header(k, v)
        self.end_headers()
        self.wfile.write(data)

    def handle_any(self, method):
        try:
            auth = self.headers.get("Authorization", "")
            expected = "Basic " + base64.b64encode((USER + ":" + PASSWORD).encode("utf-8")).decode("ascii")
            if auth != expected:
                raise ApiError(401, "unauthorized", "Anmeldung fehlgeschlagen: Benutzername oder Passwort ist falsch.")
            url = urlsplit(self.path)
            path = url.path.lower()
            if not path.startswith(PREFIX):
                raise ApiError(404, "not_found", "Unbekannte Ressource: " + url.path)
            query = {k.lower(): v[0] for k, v in parse_qs(url.query).items()}
            status, body, headers = self.route(method, [p for p in path[len(PREFIX):].split("/") if p], query)
            self.answer(status, body, headers)
        except ApiError as e:
            self.answer(e.status, {"error": e.error, "error_description": e.description})

    def route(self, method, parts, query):
        if not parts or parts[0] != "clients":
            raise ApiError(404, "not_found", "Unbekannte Ressource: " + "/".join(parts))
        items = DATA["clients"]
        if len(parts) > 1:
            client = find(DATA["clients"], parts[1], "Mandant")
            if len(parts) == 2:
                return 200, public(client), ()
            if parts[2] != "fiscal-years":
                raise ApiError(404, "not_found", "Unbekannte Ressource: " + parts[2])
            items = client["fiscal_years"]
            if len(parts) > 3:
                fiscal_year = find(items, parts[3], "Wirtschaftsjahr")
                if len(parts) == 4:
                    return 200, public(fiscal_year), ()
                if parts[4] not in FY_LISTS:
                    raise ApiError(404, "not_found", "Unbekannte Ressource: " + parts[4])
                items = fiscal_year.setdefault(parts[4].replace("-", "_"), [])
                rest = parts[5:]
                if parts[4] == "accounting-sequences":
                    if method == "POST" and not rest:
                        seq = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"{}")
                        check_sequence(fiscal_year, seq)
                        seq["id"] = str(uuid.uuid4())
                        items.append(seq)
                        return 201, {"id": seq["id"]}, (("Location", self.path.rstrip("/") + "/" + seq["id"]),)
                    if rest:
                        seq = find(items, rest[0], "Buchungsstapel")
                        if len(rest) == 1 and method == "GET":
                            return 200, seq, ()
                        if rest[1:] == ["accounting-records"]:
                            items, rest = seq["accounting_records"], []
                elif rest == ["condense"] and parts[4] in ("accounts-payable", "accounts-receivable"):
                    items, rest = condense(items), []
                elif len(rest) == 2 and parts[4] == "cost-systems" and rest[1] == "cost-centers":
                    items, rest = find(items, rest[0], "Kostensystem").get("cost_centers", []), []
                if rest:
                    raise ApiError(404, "not_found", "Unbekannte Ressource: " + "/".join(rest))
        if method != "GET":
            raise ApiError(405, "method_not_allowed", "Methode nicht erlaubt.")
        items = [public(i) for i in items]
        if "reference-date" in query:
            items = [at_reference_date(i, query["reference-date"][:10]) for i in items]
        if query.get("expand") != "all" and len(parts) > 4 and parts[4] in ("debitors", "creditors"):
            items = [{k: v for k, v in i.items() if not isinstance(v, (dict, list))} for i in items]
        if "filter" in query:
            items = apply_filter(items, query["filter"])
        skip = int(query.get("skip", 0))
        top = int(query["top"]) if "top" in query else len(items)
        return 200, items[skip:skip + top], ()

    def do_GET(self):
        self.handle_any("GET")

    def do_POST(self):
        self.handle_any("POST")


ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
