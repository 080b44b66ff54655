/*
 * Stand-in for the licence server that Client.AuthClient asks about Shareware licences.
 * It listens on 127.0.0.1 at the port given as its argument and answers every HTTP
 * request with <result>NG</result>: every licence check is refused. Not the real server.
 */
#include <arpa/inet.h>
#include <netinet/in.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    const char *body = "<?xml version=\"1.0\"?><felica_proxy><result>NG</result></felica_proxy>";
    struct sockaddr_in addr;
    int one = 1, server = socket(AF_INET, SOCK_STREAM, 0);

    memset(&addr, 0, sizeof(addr));
    addr.sin_family = AF_INET;
    addr.sin_port = htons(argc > 1 ? atoi(argv[1]) : 10280);
    addr.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    setsockopt(server, SOL_SOCKET, SO_REUSEADDR, &one, sizeof(one));
    if (bind(server, (struct sockaddr *)&addr, sizeof(addr)) != 0 || listen(server, 8) != 0)
    {
        perror("licence-server");
        return 1;
    }
    for (;;)
    {
        char request[8192], response[512];
        int client = accept(server, NULL, NULL);
        if (client < 0)
        {
            continue;
        }
        recv(client, request, sizeof(request), 0);
        snprintf(response, sizeof(response),
                 "HTTP/1.0 200 OK\r\nContent-Type: text/xml\r\nContent-Length: %d\r\nConnection: close\r\n\r\n%s",
                 (int)strlen(body), body);
        send(client, response, strlen(response), 0);
        close(client);
    }
}
