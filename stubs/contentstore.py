# Stand-in for contentstore.example, the content store that Choice.aspx copies each area's starter files from.
# The site reaches it as its HTTP proxy (Web.config, system.net): a container's listing names one <Url> for each
# file in stubs/contentstore/<container>/, and each file is served as it is.
import os, sys, urllib.parse
from http.server import ThreadingHTTPServer, BaseHTTPRequestHandler
from xml.sax.saxutils import escape

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), "contentstore")


class Store(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        base = "http://%s" % (url.netloc or self.headers["Host"])
        parts = [p for p in urllib.parse.unquote(url.path).split("/") if p]
        if any(p.startswith(".") for p in parts) or not parts:
            return self.send_error(404)
        path = os.path.join(ROOT, *parts)
        if "comp=list" in url.query and os.path.isdir(path):
            names = sorted(os.listdir(path))
            blobs = "".join("<Blob><Name>%s</Name><Url>%s/%s/%s</Url></Blob>" % (escape(n), base, parts[0], escape(urllib.parse.quote(n))) for n in names)
            body = ('<?xml version="1.0" encoding="utf-8"?><EnumerationResults ContainerName="%s/%s"><Blobs>%s</Blobs></EnumerationResults>' % (base, parts[0], blobs)).encode()
            kind = "application/xml"
        elif os.path.isfile(path):
            body, kind = open(path, "rb").read(), "application/octet-stream"
        else:
            return self.send_error(404)
        self.send_response(200)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


ThreadingHTTPServer((sys.argv[1], int(sys.argv[2])), Store).serve_forever()
