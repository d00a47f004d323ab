#!/usr/bin/env python3
"""Stand-in for TypePal's version API server (Services/API/Version.cs), which cannot be reached here.

It answers GET /typepal/version on 127.0.0.1 with the flat JSON object that Version.ParseJson reads:
last_version, content (release notes as HTML) and download_url, built from its arguments.
Point config.db at it with versionApiUrl=http://127.0.0.1:PORT/typepal/version.
"""
import argparse
import json
from http.server import BaseHTTPRequestHandler, HTTPServer

parser = argparse.ArgumentParser(description=__doc__)
parser.add_argument("--port", type=int, required=True)
parser.add_argument("--version", required=True, help="the newest version, such as 1.2.0")
parser.add_argument("--notes", default="", help="release notes (HTML, without commas)")
parser.add_argument("--download-url", default="", help="where the new version can be downloaded")
args = parser.parse_args()

answer = json.dumps({
    "last_version": args.version,
    "content": args.notes,
    "download_url": args.download_url,
}).encode("utf-8")


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if self.path != "/typepal/version":
            self.send_error(404)
            return
        self.send_response(200)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(answer)))
        self.end_headers()
        self.wfile.write(answer)


server = HTTPServer(("127.0.0.1", args.port), Handler)
print("listening on 127.0.0.1:%d" % args.port, flush=True)
server.serve_forever()
