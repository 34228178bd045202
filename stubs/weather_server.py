#!/usr/bin/env python3
"""Stand-in for the two web servers WeatherFetcher reads, which can't be reached here:
the RSS weather feed (www.rssweather.com/rss.php) and the US radar images
(radar.weather.gov/ridge/Conus/RadarImg/NAME.gif).

It runs as the program's HTTP proxy (Mono reads http_proxy; the tests set
WebRequest.DefaultWebProxy), so each request line carries the absolute URL. It answers by
that URL's host and path from the small table below and never forwards anything.

Usage: python3 stubs/weather_server.py [PORT]   (listens on 127.0.0.1, port 8089 by default)
"""
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit
from xml.sax.saxutils import escape

# zip code or place -> (name, conditions, temperature in °F)
US_PLACES = {
    "90210": ("Beverly Hills, CA", "Sunny", 75),
    "10001": ("New York, NY", "Cloudy", 41),
    "60601": ("Chicago, IL", "Light Snow", 28),
}
UK_PLACES = {
    "London": ("London", "Light Rain", 50),
    "Milton Keynes": ("Milton Keynes", "Overcast", 46),
    "Edinburgh": ("Edinburgh", "Fog", 39),
}
RADAR_NAMES = {"pacnorthwest", "northrockies", "uppermissvly", "centgrtlakes", "northeast",
               "pacsouthwest", "southrockies", "southplains", "southmissvly", "southeast",
               "alaska", "hawaii"}
RADAR_GIF = os.path.join(os.path.dirname(os.path.abspath(__file__)), "radar.gif")


def forecast_rss(query):
    """RSS 2.0 for the place the query names: one item, or none for an unknown place."""
    args = parse_qs(query)
    table = UK_PLACES if args.get("country") == ["gb"] else US_PLACES
    key = "place" if table is UK_PLACES else "zipcode"
    place = table.get(args.get(key, [""])[0])
    if place is None:
        return '<?xml version="1.0" encoding="UTF-8"?>\n<rss version="2.0"><channel>' \
               '<title>RSS Weather</title></channel></rss>\n'
    name, conditions, fahrenheit = place
    if args.get("hwvUT") == ["C"]:
        temperature = "%d°C" % round((fahrenheit - 32) * 5 / 9)
    else:
        temperature = "%d°F" % fahrenheit
    return ('<?xml version="1.0" encoding="UTF-8"?>\n<rss version="2.0"><channel>'
            '<title>Weather for %s</title><item><title>Current conditions</title>'
            '<description>%s, %s</description></item></channel></rss>\n'
            % (escape(name), escape(conditions), temperature))


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        if url.hostname == "www.rssweather.com" and url.path == "/rss.php":
            self.answer(200, "text/xml; charset=utf-8", forecast_rss(url.query).encode("utf-8"))
            return
        folder, _, name = url.path.rpartition("/")
        if url.hostname == "radar.weather.gov" and folder == "/ridge/Conus/RadarImg" \
                and name.endswith(".gif") and name[:-len(".gif")] in RADAR_NAMES:
            with open(RADAR_GIF, "rb") as f:
                self.answer(200, "image/gif", f.read())
            return
        self.answer(404, "text/plain", b"not found\n")

    def answer(self, status, content_type, body):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8089
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
