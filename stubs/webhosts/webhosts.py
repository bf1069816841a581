#!/usr/bin/env python3
"""Stand-in for the maker's web servers, one small server on 127.0.0.1 that the program reaches
through http_proxy, so its own host names stay as they are:

  https://sync.example/sync/sync.php      web-log rows of WebSync.xmitRow: the first row of a
                                          transaction gets msg=xactid:N, the next ones status=ok,
                                          a row without a usable key error=...
  https://sync.example/sync/fileup.php    photo uploads of WebSync.UploadFileEx (multipart)
  https://www.sync-host.example/sync/sync.php
                                          the XML message of BLL.Sync (through CONNECT); SUCCESS
                                          when it holds its authentication row and records
  http://updates.example/check_updates.php, reg_updates.php, updates/<file>
                                          OnlineUpdate: lists the files of the updates folder with
                                          their real sizes and MD5 sums, less those registered
                                          for the code, serves them and takes registrations.

The https hosts (through CONNECT) answer nothing over plain http. What it receives is kept in
DATA/state.json and DATA/photos/, so a check can read it back. The https certificate, one for
both https hosts, is made at the first start and made trusted for Mono with cert-sync --user.
Usage: webhosts.py --port N --data DIR --updates DIR
"""
import argparse
import base64
import hashlib
import json
import os
import ssl
import subprocess
import threading
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote_plus, urlsplit

HTTPS_HOST = "www.sync-host.example"
TLS_HOSTS = (HTTPS_HOST, "sync.example")
LOCK = threading.Lock()
ARGS = None
TLS = None


def load():
    try:
        with open(os.path.join(ARGS.data, "state.json")) as f:
            return json.load(f)
    except FileNotFoundError:
        return {"xact": 0, "rows": {}, "photos": [], "projects": {}, "worklogs": {}, "registered": {}}


def save(state):
    with open(os.path.join(ARGS.data, "state.json"), "w") as f:
        json.dump(state, f, indent=1, sort_keys=True)


def query(qs):
    """Query string pairs, %-decoded and '+' read as a space, as a PHP host reads them."""
    pairs = {}
    for part in qs.split("&"):
        if part:
            k, _, v = part.partition("=")
            pairs[unquote_plus(k)] = unquote_plus(v)
    return pairs


def update_files(code, state):
    """(id, name, size, md5) of each file in the updates folder not yet registered for code."""
    done = state["registered"].get(code, [])
    names = sorted(n for n in os.listdir(ARGS.updates) if os.path.isfile(os.path.join(ARGS.updates, n)))
    files = []
    for i, name in enumerate(names, 1):
        if i in done:
            continue
        with open(os.path.join(ARGS.updates, name), "rb") as f:
            data = f.read()
        files.append((i, name, len(data), hashlib.md5(data).hexdigest()))
    return files


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def reply(self, body, status=200, ctype="text/plain"):
        data = body if isinstance(body, bytes) else body.encode()
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)
        self.wfile.flush()

    def do_CONNECT(self):
        host = self.path.split(":")[0]
        if host not in TLS_HOSTS:
            self.reply("no such host", 502)
            return
        self.tls_host = host
        self.send_response(200, "Connection established")
        self.end_headers()
        self.wfile.flush()
        self.connection = TLS.wrap_socket(self.connection, server_side=True)
        self.rfile = self.connection.makefile("rb")
        self.wfile = self.connection.makefile("wb")
        self.close_connection = False
        while not self.close_connection:
            self.handle_one_request()

    def route(self):
        url = urlsplit(self.path)
        host = (url.hostname or self.headers.get("Host", "")).split(":")[0]
        if isinstance(self.connection, ssl.SSLSocket):
            host = self.tls_host
        elif host in TLS_HOSTS:
            host = "plain http to " + host
        length = int(self.headers.get("Content-Length") or 0)
        body = self.rfile.read(length) if length else b""
        return host, url.path, query(url.query), body

    def do_GET(self):
        self.dispatch()

    def do_POST(self):
        self.dispatch()

    def dispatch(self):
        host, path, q, body = self.route()
        handlers = {
            ("sync.example", "/sync/sync.php"): self.sync_row,
            ("sync.example", "/sync/fileup.php"): self.file_up,
            (HTTPS_HOST, "/sync/sync.php"): self.sync_message,
            ("updates.example", "/check_updates.php"): self.check_updates,
            ("updates.example", "/reg_updates.php"): self.reg_updates,
        }
        if (host, path) in handlers:
            self.reply(handlers[(host, path)](q, body))
        elif host == "updates.example" and path.startswith("/updates/"):
            name = os.path.basename(path)
            full = os.path.join(ARGS.updates, name)
            if os.path.isfile(full):
                with open(full, "rb") as f:
                    self.reply(f.read(), ctype="application/octet-stream")
            else:
                self.reply("not found", 404)
        else:
            self.reply("not found", 404)

    def sync_row(self, q, body):
        table, key_fld = q.get("table", ""), q.get("key_fld", "")
        key = q.get(key_fld, "")
        if not table or not key.isdigit() or int(key) <= 0:
            return "error=row of %s has no stored %s" % (table or "no table", key_fld or "key")
        with LOCK:
            state = load()
            if q.get("xact_id"):
                answer = "status=ok"
            else:
                state["xact"] += 1
                answer = "msg=xactid:%d" % state["xact"]
            fields = {k: v for k, v in q.items() if k not in ("user_id", "xact_id", "key_fld", "totalrows", "currow")}
            state["rows"]["%s/%s/%s" % (q.get("user_id", ""), table, key)] = fields
            save(state)
        return answer

    def file_up(self, q, body):
        ctype = self.headers.get("Content-Type", "")
        boundary = ctype.partition("boundary=")[2].encode()
        if not boundary:
            return "error=no file"
        for part in body.split(b"--" + boundary):
            head, sep, data = part.partition(b"\r\n\r\n")
            if sep and b'name="uploadfile"' in head:
                data = data[:-2] if data.endswith(b"\r\n") else data
                name = "%s-%s-%s.jpg" % (q.get("plane_number_id", ""), q.get("work_log_id", ""), q.get("field", ""))
                with LOCK:
                    os.makedirs(os.path.join(ARGS.data, "photos"), exist_ok=True)
                    with open(os.path.join(ARGS.data, "photos", name), "wb") as f:
                        f.write(data)
                    state = load()
                    if name not in state["photos"]:
                        state["photos"].append(name)
                    save(state)
                return "status=ok"
        return "error=no file"

    def sync_message(self, q, body):
        try:
            msg = ET.fromstring(body.decode("utf-8").strip())
        except ET.ParseError:
            return "ERROR: not a sync message"
        auth = msg.find("authentication")
        user = auth.findtext("username", "") if auth is not None else ""
        password = auth.findtext("password", "") if auth is not None else ""
        # sign-in is a plain stand-in: any user name with the MD5 password the client sends
        if not user or len(password) != 32:
            return "ERROR: sign-in failed"
        records = msg.findall("Project") + msg.findall("worklog")
        if not records:
            return "ERROR: no records"
        with LOCK:
            state = load()
            for rec in records:
                fields = {child.tag: child.text or "" for child in rec}
                for n in ("1", "2", "3"):
                    if fields.get("photo" + n):
                        fields["photo" + n] = len(base64.b64decode(fields["photo" + n]))
                if rec.tag == "Project":
                    state["projects"]["%s/%s" % (user, fields.get("projectid"))] = fields
                else:
                    state["worklogs"]["%s/%s" % (user, fields.get("worklogid"))] = fields
            save(state)
        return "SUCCESS"

    def check_updates(self, q, body):
        with LOCK:
            files = update_files(q.get("code", ""), load())
        lines = ["update_count=%d" % len(files)]
        for i, name, size, md5 in files:
            lines.append("update=%d&http://updates.example/updates/%s&update %s&%d&%s" % (i, name, name, size, md5))
        return "\n".join(lines) + "\n"

    def reg_updates(self, q, body):
        ids = [int(i) for i in q.get("uids", "").split(",") if i.isdigit()]
        with LOCK:
            state = load()
            done = state["registered"].setdefault(q.get("code", ""), [])
            done.extend(i for i in ids if i not in done)
            save(state)
        return "status=ok"

    def log_message(self, fmt, *args):
        pass


def main():
    global ARGS, TLS
    p = argparse.ArgumentParser()
    p.add_argument("--port", type=int, default=8089)
    p.add_argument("--data", required=True)
    p.add_argument("--updates", required=True)
    ARGS = p.parse_args()
    os.makedirs(ARGS.data, exist_ok=True)
    os.makedirs(ARGS.updates, exist_ok=True)
    # one certificate for the machine, made at the first start: Mono's store keeps the first
    # certificate it is given for a name, so a new one at every start would not be trusted
    certs = os.path.expanduser("~/.kit-webhosts")
    os.makedirs(certs, exist_ok=True)
    cert, key = os.path.join(certs, "hosts-cert.pem"), os.path.join(certs, "hosts-key.pem")
    if not os.path.exists(cert):
        subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "3650", "-subj", "/CN=kit web hosts",
                        "-addext", "subjectAltName=" + ",".join("DNS:" + h for h in TLS_HOSTS), "-keyout", key, "-out", cert],
                       check=True, stdout=subprocess.DEVNULL, stderr=subprocess.DEVNULL)
    subprocess.run(["cert-sync", "--quiet", "--user", cert], check=True, stdout=subprocess.DEVNULL)
    TLS = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    TLS.load_cert_chain(cert, key)
    server = ThreadingHTTPServer(("127.0.0.1", ARGS.port), Handler)
    print("webhosts on 127.0.0.1:%d" % ARGS.port, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
