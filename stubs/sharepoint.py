# A stand-in for SharePoint's Lists.asmx: it serves only UpdateListItems, on 127.0.0.1:PORT
# (python3 stubs/sharepoint.py PORT), keeps the lists in memory and asks for no sign-in.
import sys
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, HTTPServer
from xml.sax.saxutils import quoteattr

SP = '{http://schemas.microsoft.com/sharepoint/soap/}'
lists = {}


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def do_POST(self):
        call = ET.fromstring(self.rfile.read(int(self.headers['Content-Length']))).find('.//' + SP + 'UpdateListItems')
        name = call.findtext(SP + 'listName')
        items = lists.setdefault(name, [])
        results = ''
        for method in call.iter('Method'):
            if method.get('Cmd') == 'New':
                item = {'ID': str(len(items) + 1)}
                item.update((field.get('Name'), field.text or '') for field in method.iter('Field'))
                items.append(item)
                print(name, item, flush=True)
                row = ''.join(' ows_%s=%s' % (key, quoteattr(value)) for key, value in item.items())
                results += '<Result ID=%s><ErrorCode>0x00000000</ErrorCode><z:row xmlns:z="#RowsetSchema"%s/></Result>' % (
                    quoteattr(method.get('ID') + ',New'), row)
        body = ('<soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/"><soap:Body><UpdateListItemsResponse xmlns="'
                + SP[1:-1] + '"><UpdateListItemsResult><Results>' + results + '</Results></UpdateListItemsResult>'
                '</UpdateListItemsResponse></soap:Body></soap:Envelope>').encode()
        self.send_response(200)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
