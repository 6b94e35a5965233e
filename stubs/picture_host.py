#!/usr/bin/env python3
"""Stand-in for the picture services (TwitPic, yfrog) and the update server, on this machine.

POST /<service>/api/upload and /<service>/api/uploadAndPost take the multipart body that
DesktopTweet sends (media, username, password, message), check the login against the account
given here, store the picture and answer with the services' XML; the picture is then served
at /pics/<n>.png. uploadAndPost prints the tweet it would post. GET /update answers with the
version given here and the address of a download page, and prints what it was asked.

    python3 picture_host.py --port 8089 --user NAME --password PASS --version 1.0
"""
import argparse
import re
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlparse, parse_qs
from xml.sax.saxutils import escape

pictures = {}
lock = threading.Lock()


def parse_multipart(body, content_type):
    """Returns {name: bytes} of a multipart/form-data body."""
    boundary = re.search(r"boundary=([^;\s]+)", content_type).group(1).encode()
    fields = {}
    for part in body.split(b"--" + boundary):
        if b"\r\n\r\n" not in part:
            continue
        head, _, value = part.lstrip(b"\r\n").partition(b"\r\n\r\n")
        name = re.search(rb'name="([^"]*)"', head)
        if name:
            fields[name.group(1).decode()] = value[:-2] if value.endswith(b"\r\n") else value
    return fields


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def reply(self, status, body, content_type="text/xml"):
        data = body if isinstance(body, bytes) else body.encode()
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        match = re.fullmatch(r"/(\w+)/api/(upload|uploadAndPost)", urlparse(self.path).path)
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        if not match:
            return self.reply(404, "not found", "text/plain")
        service, action = match.groups()
        try:
            fields = parse_multipart(body, self.headers.get("Content-Type", ""))
        except AttributeError:
            fields = {}
        user = fields.get("username", b"").decode("utf-8", "replace")
        password = fields.get("password", b"").decode("utf-8", "replace")
        if user != self.server.account[0] or password != self.server.account[1]:
            return self.reply(401, '<rsp stat="fail"><err code="1001" msg="Invalid twitter username or password"/></rsp>')
        if not fields.get("media"):
            return self.reply(400, '<rsp stat="fail"><err code="1002" msg="Image not found"/></rsp>')
        with lock:
            number = len(pictures) + 1
            pictures[number] = fields["media"]
        url = "http://%s:%d/pics/%d.png" % (self.server.server_address[0], self.server.server_address[1], number)
        print("%s: stored picture %d (%d bytes) for %s" % (service, number, len(fields["media"]), user), flush=True)
        if action == "uploadAndPost":
            tweet = fields.get("message", b"").decode("utf-8", "replace")
            print("%s: would tweet for @%s: %s %s" % (service, user, tweet, url), flush=True)
        self.reply(200, '<?xml version="1.0" encoding="UTF-8"?>\n<rsp stat="ok"><mediaid>%d</mediaid>'
                        '<mediaurl>%s</mediaurl></rsp>' % (number, escape(url)))

    def do_GET(self):
        path = urlparse(self.path)
        picture = re.fullmatch(r"/pics/(\d+)\.png", path.path)
        if picture and int(picture.group(1)) in pictures:
            return self.reply(200, pictures[int(picture.group(1))], "image/png")
        if path.path == "/update":
            query = parse_qs(path.query)
            print("update check: version=%s firsttime=%s" % (query.get("version", ["?"])[0],
                  query.get("firsttime", ["?"])[0]), flush=True)
            page = "http://%s:%d/download" % self.server.server_address[:2]
            return self.reply(200, "%s\r\n%s\r\n" % (self.server.version, page), "text/plain")
        self.reply(404, "not found", "text/plain")

    def log_message(self, *args):
        pass


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=8089)
    parser.add_argument("--user", required=True)
    parser.add_argument("--password", required=True)
    parser.add_argument("--version", default="1.0")
    args = parser.parse_args()
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    server.account = (args.user, args.password)
    server.version = args.version
    print("picture host stand-in on http://127.0.0.1:%d" % args.port, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
