#!/usr/bin/env python3
"""Stand-in for the three web servers the program talks to, reached as its HTTP proxy.

Mono's WebClient sends every http:// request, with its full URL, to the server named by
http_proxy, so the program's own URLs stay as written. Listening on 127.0.0.1 only, this
server answers by host and path:

- the keyword suggestion service (inventory[.xx].overture.com/d/searchinventory/suggestion/,
  any market): every keyword of keywords.txt that holds all the words of term=, most searched
  first, at most 100, as the second table of an HTML page (no second table when none match);
- the registration server (www.registration.example/register.php): appends the decoded
  fields to registrations.txt, one registration a line;
- the news server (www.keyword-helper.example/news.php): the content of news.txt.

Anything else gets 404. Usage: server.py [--port N]; port 0 (the default) lets the system
choose. The first line printed names the address.
"""
import argparse
import html
import os
import re
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
SUGGESTION_HOST = re.compile(r"^inventory(\.[a-z]{2})?\.overture\.com$")
SUGGESTION_PATH = "/d/searchinventory/suggestion/"


def load_keywords():
    keywords = []
    with open(os.path.join(HERE, "keywords.txt"), encoding="utf-8") as f:
        for line in f:
            keyword, _, count = line.rstrip("\n").rpartition("\t")
            if keyword:
                keywords.append((keyword, int(count)))
    return keywords


def suggestions(term):
    words = term.lower().split()
    if not words:
        return []
    found = [(k, n) for k, n in load_keywords() if all(w in k.lower().split() for w in words)]
    found.sort(key=lambda kn: -kn[1])
    return found[:100]


def suggestion_page(term):
    rows = "".join("<tr><td>%d</td><td>%s</td></tr>\n" % (n, html.escape(k)) for k, n in suggestions(term))
    page = "<html><body>\n<table><tr><th>Keyword Selector Tool</th></tr></table>\n"
    if rows:
        page += "<table>\n<tr><th>Count</th><th>Search Term</th></tr>\n" + rows + "</table>\n"
    else:
        page += "<p>We did not find results for: %s</p>\n" % html.escape(term)
    return page + "</body></html>\n"


def field(query, name):
    return query.get(name, [""])[0].strip("'")


class Handler(BaseHTTPRequestHandler):
    # Buffered writes: each answer leaves in one piece, headers and body together, so that it
    # reaches the client the same way whatever the timing.
    wbufsize = -1

    def do_GET(self):
        url = urlsplit(self.path)
        host = (url.hostname or self.headers.get("Host", "").split(":")[0]).lower()
        query = parse_qs(url.query)
        if SUGGESTION_HOST.match(host) and url.path == SUGGESTION_PATH:
            self.answer(200, suggestion_page(query.get("term", [""])[0]), "text/html")
        elif host == "www.registration.example" and url.path == "/register.php":
            line = "\t".join(field(query, name) for name in ("FirstName", "Surname", "Email", "Winkey"))
            with open(os.path.join(HERE, "registrations.txt"), "a", encoding="utf-8") as f:
                f.write(line + "\n")
            self.answer(200, "OK", "text/plain")
        elif host == "www.keyword-helper.example" and url.path == "/news.php":
            with open(os.path.join(HERE, "news.txt"), encoding="utf-8") as f:
                news = f.read()
            # The program skips "True" and the two characters of a Windows line break.
            self.answer(200, news.replace("\r\n", "\n").replace("\n", "\r\n"), "text/plain")
        else:
            self.answer(404, "Not Found", "text/plain")

    def answer(self, status, body, content_type):
        data = body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", content_type + "; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, fmt, *args):
        sys.stderr.write("web stand-in: " + (fmt % args) + "\n")


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=0)
    server = ThreadingHTTPServer(("127.0.0.1", parser.parse_args().port), Handler)
    print("listening on http://127.0.0.1:%d" % server.server_address[1], flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
