#!/usr/bin/env python3
"""Stand-in for the update server, which is not part of this project.

    python3 stubs/update_server.py FOLDER PORT

Serves FOLDER's files over HTTP on 127.0.0.1:PORT and answers a GET of the list file
(fileList.xml), at the top or in a subfolder, with a list made at that moment from the files
under that folder, in the format that AutoUpdater reads: Name ('/'-separated, relative to
that folder), Length, LastWriteTime and the MD5 Hash in hex.
"""
import datetime
import functools
import hashlib
import http.server
import os
import sys
from xml.sax.saxutils import quoteattr

LIST_FILE = "fileList.xml"


def file_list(folder):
    lines = ['<?xml version="1.0" encoding="utf-8"?>', "<FileList>"]
    for dirpath, dirnames, filenames in os.walk(folder):
        dirnames.sort()
        for filename in sorted(filenames):
            path = os.path.join(dirpath, filename)
            with open(path, "rb") as f:
                data = f.read()
            name = os.path.relpath(path, folder).replace(os.sep, "/")
            written = datetime.datetime.fromtimestamp(os.path.getmtime(path)).strftime("%Y-%m-%dT%H:%M:%S")
            lines.append('  <File Name=%s Length="%d" LastWriteTime="%s" Hash="%s" />'
                         % (quoteattr(name), len(data), written, hashlib.md5(data).hexdigest()))
    lines.append("</FileList>")
    return "\n".join(lines).encode("utf-8")


class Handler(http.server.SimpleHTTPRequestHandler):
    def do_GET(self):
        folder, name = os.path.split(self.path.split("?")[0].lstrip("/"))
        if name != LIST_FILE:
            return super().do_GET()
        body = file_list(os.path.join(self.directory, folder))
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    folder, port = sys.argv[1], int(sys.argv[2])
    server = http.server.ThreadingHTTPServer(("127.0.0.1", port), functools.partial(Handler, directory=folder))
    server.serve_forever()
