/* Replacement of the native LAN proxy library proxy-sdk.dll: Start(name, "http -t tcp -p HOST:PORT")
   runs an HTTP proxy (GET forwarding and CONNECT tunnels) on that port in the background and
   returns NULL, or an error text; Stop(name) stops it. */
#include <arpa/inet.h>
#include <netdb.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/select.h>
#include <sys/socket.h>
#include <unistd.h>

#define MAX_PROXIES 16

struct proxy { char name[128]; int fd; };
static struct proxy proxies[MAX_PROXIES];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static char error_text[256];

static int connect_to(const char *host, const char *port)
{
    struct addrinfo hints = {0}, *res, *ai;
    int fd = -1;
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host, port, &hints, &res) != 0) return -1;
    for (ai = res; ai; ai = ai->ai_next) {
        fd = socket(ai->ai_family, ai->ai_socktype, ai->ai_protocol);
        if (fd >= 0 && connect(fd, ai->ai_addr, ai->ai_addrlen) == 0) break;
        if (fd >= 0) close(fd);
        fd = -1;
    }
    freeaddrinfo(res);
    return fd;
}

static void relay(int a, int b)
{
    char buf[16384];
    for (;;) {
        fd_set set;
        FD_ZERO(&set); FD_SET(a, &set); FD_SET(b, &set);
        if (select((a > b ? a : b) + 1, &set, NULL, NULL, NULL) <= 0) return;
        int from = FD_ISSET(a, &set) ? a : b, to = from == a ? b : a;
        ssize_t n = recv(from, buf, sizeof buf, 0);
        if (n <= 0 || send(to, buf, n, MSG_NOSIGNAL) != n) return;
    }
}

/* "host:port" or "host" (default port) into host and port */
static void split_host(char *hostport, const char *default_port, char **host, const char **port)
{
    char *colon = strrchr(hostport, ':');
    *host = hostport;
    *port = default_port;
    if (colon) { *colon = 0; *port = colon + 1; }
}

static void *serve(void *arg)
{
    int client = (int)(intptr_t)arg, upstream = -1;
    char head[16384], method[16], target[4096], version[16];
    size_t len = 0;
    char *end = NULL;
    while (len < sizeof head - 1 && !end) {
        ssize_t n = recv(client, head + len, sizeof head - 1 - len, 0);
        if (n <= 0) goto done;
        len += n; head[len] = 0;
        end = strstr(head, "\r\n\r\n");
    }
    if (!end || sscanf(head, "%15s %4095s %15s", method, target, version) != 3) goto done;
    if (strcasecmp(method, "CONNECT") == 0) {
        char *host; const char *port;
        split_host(target, "443", &host, &port);
        if ((upstream = connect_to(host, port)) < 0) {
            const char *bad = "HTTP/1.1 502 Bad Gateway\r\n\r\n";
            send(client, bad, strlen(bad), MSG_NOSIGNAL);
            goto done;
        }
        const char *ok = "HTTP/1.1 200 Connection established\r\n\r\n";
        send(client, ok, strlen(ok), MSG_NOSIGNAL);
        size_t rest = len - (end + 4 - head);
        if (rest) send(upstream, end + 4, rest, MSG_NOSIGNAL);
    } else {
        /* absolute URI: http://host[:port]/path */
        if (strncasecmp(target, "http://", 7) != 0) goto done;
        char *hostport = target + 7, *path = strchr(hostport, '/'), *host;
        const char *port;
        char line[4200];
        if (path) { memmove(path + 1, path, strlen(path) + 1); *path = 0; path++; } else path = "/";
        split_host(hostport, "80", &host, &port);
        if ((upstream = connect_to(host, port)) < 0) {
            const char *bad = "HTTP/1.1 502 Bad Gateway\r\n\r\n";
            send(client, bad, strlen(bad), MSG_NOSIGNAL);
            goto done;
        }
        int n = snprintf(line, sizeof line, "%s %s %s", method, path, version);
        char *rest = strstr(head, "\r\n");
        send(upstream, line, n, MSG_NOSIGNAL);
        send(upstream, rest, len - (rest - head), MSG_NOSIGNAL);
    }
    relay(client, upstream);
done:
    if (upstream >= 0) close(upstream);
    close(client);
    return NULL;
}

static void *accept_loop(void *arg)
{
    int fd = (int)(intptr_t)arg;
    for (;;) {
        int client = accept(fd, NULL, NULL);
        if (client < 0) break;
        pthread_t t;
        pthread_create(&t, NULL, serve, (void *)(intptr_t)client);
        pthread_detach(t);
    }
    return NULL;
}

const char *Start(const char *name, const char *args)
{
    const char *p = strstr(args, "-p ");
    char host[256] = "0.0.0.0";
    int port = 0, fd, one = 1;
    struct sockaddr_in addr = {0};
    if (!p || sscanf(p + 3, "%255[^:]:%d", host, &port) != 2) {
        snprintf(error_text, sizeof error_text, "bad arguments: %s", args);
        return error_text;
    }
    addr.sin_family = AF_INET;
    addr.sin_port = htons(port);
    inet_pton(AF_INET, host, &addr.sin_addr);
    fd = socket(AF_INET, SOCK_STREAM, 0);
    setsockopt(fd, SOL_SOCKET, SO_REUSEADDR, &one, sizeof one);
    if (bind(fd, (struct sockaddr *)&addr, sizeof addr) != 0 || listen(fd, 64) != 0) {
        snprintf(error_text, sizeof error_text, "listen tcp %s:%d: address already in use or not allowed", host, port);
        close(fd);
        return error_text;
    }
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_PROXIES; i++) {
        if (!proxies[i].name[0]) {
            snprintf(proxies[i].name, sizeof proxies[i].name, "%s", name);
            proxies[i].fd = fd;
            break;
        }
    }
    pthread_mutex_unlock(&lock);
    pthread_t t;
    pthread_create(&t, NULL, accept_loop, (void *)(intptr_t)fd);
    pthread_detach(t);
    return NULL;
}

const char *Stop(const char *name)
{
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_PROXIES; i++) {
        if (proxies[i].name[0] && strcmp(proxies[i].name, name) == 0) {
            shutdown(proxies[i].fd, SHUT_RDWR);
            close(proxies[i].fd);
            proxies[i].name[0] = 0;
        }
    }
    pthread_mutex_unlock(&lock);
    return NULL;
}

const char *Version(void)
{
    return "proxy-sdk replacement 1.0";
}
