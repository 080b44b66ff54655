/*
 * Stand-in for the FeliCa SDK library (felica.dll), the PaSoRi reader and one card
 * described by a text file. Not the real SDK: it is written from the callers in src/
 * (FeliCaApi.cs and the command classes) and answers from the file named by FELICA_CARD,
 * re-read at every card operation; no file means no card on the reader.
 *
 * Card file lines (hex digits in any case, other lines are kept as they are):
 *   idm <16 hex>    pmm <16 hex>    system <4 hex> (one or more, the first is the primary)
 *   service <4 hex> (service code as a number; little-endian on the wire)
 *   block <service 4 hex> <n decimal> <32 hex>   (services with the same number share blocks)
 *   container <hex> (container issue information)    push <hex> (appended by pushes)
 * Packets (dumb, rw_dumb, rw_communicate_thru) hold the card command without its LEN byte;
 * the lengths passed and returned count the LEN byte (data bytes + 1), as the callers do.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <pthread.h>

typedef unsigned char u8;

struct polling { const u8 *system_code; u8 time_slot; };
struct card_info { u8 *card_idm; u8 *card_pmm; };
struct in_service { const u8 *card_idm; u8 number_of_services; const u8 *service_code_list; };
struct out_service { u8 *result_number_of_services; u8 *service_key_version_list; };
struct in_system { const u8 *card_idm; };
struct out_system { u8 number_of_system_codes; u8 *system_code_list; };
struct in_read { const u8 *card_idm; u8 number_of_services; const u8 *service_code_list; u8 number_of_blocks; const u8 *block_list; };
struct out_read { u8 *status_flag_1; u8 *status_flag_2; u8 *result_number_of_blocks; u8 *block_data; };
struct in_write { const u8 *card_idm; u8 number_of_services; const u8 *service_code_list; u8 number_of_blocks; const u8 *block_list; const u8 *block_data; };
struct out_write { u8 *status_flag_1; u8 *status_flag_2; };
struct in_dumb { unsigned short time_out; unsigned short retry_count; const u8 *card_command_packet_data; u8 card_command_packet_length; };
struct out_dumb { u8 *card_response_packet_data; u8 *card_response_packet_length; };
struct all_errors { unsigned int *number; int *types; };

#define ERRMAX 32
#define MAXL 4096

static int inited, opened, checkidm, polled, lastf = 1000, lastr = 100, nerr;
static int flist[ERRMAX], rlist[ERRMAX];
static unsigned int timeout = 1000, retries = 3;
static u8 pidm[8], ppmm[8];
static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;

typedef struct
{
    char *ln[MAXL];
    int nl, nsys, nsvc;
    u8 idm[8], pmm[8];
    unsigned int sys[32], svc[256];
    const char *cont;
} card_t;

static u8 ok(void)
{
    lastf = 1000;
    lastr = 100;
    return 1;
}

static u8 fail(int f, int r)
{
    lastf = f;
    lastr = r;
    if (nerr == ERRMAX)
    {
        memmove(flist, flist + 1, sizeof flist - sizeof flist[0]);
        memmove(rlist, rlist + 1, sizeof rlist - sizeof rlist[0]);
        nerr--;
    }
    flist[nerr] = f;
    rlist[nerr++] = r;
    return 0;
}

static int ready(int needopen)
{
    if (!inited)
    {
        return fail(1005, 105);
    }
    if (needopen && !opened)
    {
        return fail(1029, 120);
    }
    return 1;
}

static void put(u8 *p, u8 v)
{
    if (p)
    {
        *p = v;
    }
}

static int hexval(int c)
{
    if (c >= '0' && c <= '9')
    {
        return c - '0';
    }
    if ((c | 0x20) >= 'a' && (c | 0x20) <= 'f')
    {
        return (c | 0x20) - 'a' + 10;
    }
    return -1;
}

static int hex(const char *s, u8 *o, int max)
{
    int n = 0;
    while (n < max && hexval(s[0]) >= 0 && hexval(s[1]) >= 0)
    {
        o[n++] = hexval(s[0]) << 4 | hexval(s[1]);
        s += 2;
    }
    return n;
}

static char *tohex(char *o, const u8 *b, int n)
{
    int i;
    for (i = 0; i < n; i++)
    {
        sprintf(o + 2 * i, "%02X", b[i]);
    }
    o[2 * n] = 0;
    return o;
}

static void freecard(card_t *k)
{
    int i;
    if (k)
    {
        for (i = 0; i < k->nl; i++)
        {
            free(k->ln[i]);
        }
        free(k);
    }
}

static card_t *load(void)
{
    const char *path = getenv("FELICA_CARD");
    char buf[2048], kw[16];
    unsigned int v;
    int off;
    card_t *k;
    FILE *f;
    if (!path || !(f = fopen(path, "r")))
    {
        return NULL;
    }
    k = calloc(1, sizeof *k);
    while (k && k->nl < MAXL && fgets(buf, sizeof buf, f))
    {
        buf[strcspn(buf, "\r\n")] = 0;
        k->ln[k->nl++] = strdup(buf);
        off = 0;
        if (sscanf(buf, "%15s %n", kw, &off) < 1)
        {
            continue;
        }
        if (!strcmp(kw, "idm"))
        {
            hex(buf + off, k->idm, 8);
        }
        else if (!strcmp(kw, "pmm"))
        {
            hex(buf + off, k->pmm, 8);
        }
        else if (!strcmp(kw, "system") && k->nsys < 32 && sscanf(buf + off, "%x", &v) == 1)
        {
            k->sys[k->nsys++] = v & 0xFFFF;
        }
        else if (!strcmp(kw, "service") && k->nsvc < 256 && sscanf(buf + off, "%x", &v) == 1)
        {
            k->svc[k->nsvc++] = v & 0xFFFF;
        }
        else if (!strcmp(kw, "container"))
        {
            k->cont = k->ln[k->nl - 1] + off;
        }
    }
    fclose(f);
    if (k && !k->nsys)
    {
        k->sys[k->nsys++] = 0xFFFF;
    }
    return k;
}

static int save(card_t *k)
{
    const char *path = getenv("FELICA_CARD");
    char tmp[4200];
    FILE *f;
    int i;
    snprintf(tmp, sizeof tmp, "%s.tmp%d", path, (int)getpid());
    if (!(f = fopen(tmp, "w")))
    {
        return 0;
    }
    for (i = 0; i < k->nl; i++)
    {
        fprintf(f, "%s\n", k->ln[i]);
    }
    if (fclose(f) || rename(tmp, path))
    {
        remove(tmp);
        return 0;
    }
    return 1;
}

static void addline(card_t *k, char *s)
{
    if (k->nl < MAXL)
    {
        k->ln[k->nl++] = strdup(s);
    }
}

static int has(card_t *k, unsigned int s)
{
    int i;
    for (i = 0; i < k->nsvc; i++)
    {
        if (k->svc[i] == s)
        {
            return 1;
        }
    }
    return 0;
}

/* Data services (attributes 08-17) with the same service number share their blocks; others keep their own. */
static unsigned int area(unsigned int s)
{
    return (s & 0x3F) >= 0x08 && (s & 0x3F) <= 0x17 ? s >> 6 : s | 0x10000;
}

static int isblock(const char *ln, unsigned int s, unsigned int *bs, int *bn, int *off)
{
    char kw[16];
    return sscanf(ln, "%15s %x %d %n", kw, bs, bn, off) >= 3 && !strcmp(kw, "block") && area(*bs & 0xFFFF) == area(s);
}

static void getblock(card_t *k, unsigned int s, int n, u8 *out)
{
    unsigned int bs;
    int i, bn, off;
    memset(out, 0, 16);
    for (i = 0; i < k->nl; i++)
    {
        if (isblock(k->ln[i], s, &bs, &bn, &off) && bn == n)
        {
            hex(k->ln[i] + off, out, 16);
            return;
        }
    }
}

static void setblock(card_t *k, unsigned int s, int n, const u8 *in)
{
    char line[80], h[40];
    unsigned int bs;
    int i, bn, off, found = 0;
    for (i = 0; i < k->nl; i++)
    {
        if (isblock(k->ln[i], s, &bs, &bn, &off) && bn == n)
        {
            snprintf(line, sizeof line, "block %04X %d %s", bs & 0xFFFF, n, tohex(h, in, 16));
            free(k->ln[i]);
            k->ln[i] = strdup(line);
            found = 1;
        }
    }
    if (!found)
    {
        snprintf(line, sizeof line, "block %04X %d %s", s, n, tohex(h, in, 16));
        addline(k, line);
    }
}

/* Read (0x06) and Write (0x08) Without Encryption; r already holds the response code and IDm. */
static int rdwr(card_t *k, const u8 *c, int n, u8 *r, int wr)
{
    unsigned int svc[16], s;
    int ns, nb = 0, i, j, idx, pos = 10, sf1 = 0, sf2 = 0, bn[16], bi[16];
    ns = n > 9 ? c[9] : 0;
    if (ns < 1 || ns > 16 || n < pos + 2 * ns + 1)
    {
        sf1 = 0xFF;
        sf2 = 0xA1;
        goto done;
    }
    for (i = 0; i < ns; i++, pos += 2)
    {
        svc[i] = c[pos] | c[pos + 1] << 8;
    }
    nb = c[pos++];
    if (nb < 1 || nb > 15)
    {
        sf1 = 0xFF;
        sf2 = 0xA2;
        goto done;
    }
    for (j = 0; j < nb && !sf1; j++)
    {
        if (pos >= n || pos + ((c[pos] & 0x80) ? 2 : 3) > n)
        {
            sf1 = 0xFF;
            sf2 = 0xA2;
            break;
        }
        idx = bi[j] = c[pos] & 0x0F;
        bn[j] = (c[pos] & 0x80) ? c[pos + 1] : c[pos + 1] | c[pos + 2] << 8;
        pos += (c[pos] & 0x80) ? 2 : 3;
        sf1 = j < 8 ? 1 << j : 0xFF;
        s = idx < ns ? svc[idx] : 0;
        if (idx >= ns)
        {
            sf2 = 0xA3;
        }
        else if (!has(k, s))
        {
            sf2 = 0xA6;
        }
        else if (!(s & 1))
        {
            sf2 = 0xA5;
        }
        else if (wr && (s & 2))
        {
            sf2 = 0xA8;
        }
        else
        {
            sf1 = 0;
        }
    }
    if (!sf1 && wr)
    {
        if (n < pos + 16 * nb)
        {
            sf1 = 0xFF;
            sf2 = 0xA2;
            goto done;
        }
        for (j = 0; j < nb; j++)
        {
            setblock(k, svc[bi[j]], bn[j], c + pos + 16 * j);
        }
        if (!save(k))
        {
            sf1 = 0xFF;
            sf2 = 0x70;
        }
    }
done:
    r[9] = sf1;
    r[10] = sf2;
    if (wr || sf1)
    {
        return 11;
    }
    r[11] = nb;
    for (j = 0; j < nb; j++)
    {
        getblock(k, svc[bi[j]], bn[j], r + 12 + 16 * j);
    }
    return 12 + 16 * nb;
}

/* The card: answers one command c (n bytes, no LEN byte) into r; returns the response length, 0 for none. */
static int card_cmd(const u8 *c, int n, u8 *r)
{
    char line[600];
    card_t *k;
    int len = 0, i;
    unsigned int s;
    pthread_mutex_lock(&mu);
    k = load();
    if (k && n >= 4 && c[0] == 0x00)
    {
        for (i = 0; i < k->nsys; i++)
        {
            if ((c[1] == 0xFF || c[1] == k->sys[i] >> 8) && (c[2] == 0xFF || c[2] == (k->sys[i] & 0xFF)))
            {
                break;
            }
        }
        if (i < k->nsys)
        {
            r[0] = 0x01;
            memcpy(r + 1, k->idm, 8);
            memcpy(r + 9, k->pmm, 8);
            len = 17;
            if (c[3] == 1)
            {
                r[len++] = k->sys[i] >> 8;
                r[len++] = k->sys[i] & 0xFF;
            }
            else if (c[3] == 2)
            {
                r[len++] = 0x00;
                r[len++] = 0x83;
            }
        }
    }
    else if (k && n >= 9 && !memcmp(c + 1, k->idm, 8))
    {
        r[0] = c[0] + 1;
        memcpy(r + 1, k->idm, 8);
        switch (c[0])
        {
        case 0x02:
            if (n < 10 || c[9] < 1 || c[9] > 32 || n < 10 + 2 * c[9])
            {
                break;
            }
            r[9] = c[9];
            for (i = 0; i < c[9]; i++)
            {
                s = has(k, c[10 + 2 * i] | c[11 + 2 * i] << 8) ? 0x0000 : 0xFFFF;
                r[10 + 2 * i] = s & 0xFF;
                r[11 + 2 * i] = s >> 8;
            }
            len = 10 + 2 * c[9];
            break;
        case 0x04:
        case 0xA4:
            r[9] = 0x00;
            len = 10;
            break;
        case 0x06:
        case 0x08:
            len = rdwr(k, c, n, r, c[0] == 0x08);
            break;
        case 0x0C:
            r[9] = k->nsys;
            for (i = 0; i < k->nsys; i++)
            {
                r[10 + 2 * i] = k->sys[i] >> 8;
                r[11 + 2 * i] = k->sys[i] & 0xFF;
            }
            len = 10 + 2 * k->nsys;
            break;
        case 0x22:
            if (k->cont)
            {
                memset(r + 9, 0, 16);
                hex(k->cont, r + 9, 16);
                len = 25;
            }
            break;
        case 0xB0:
            if (n >= 10 && n >= 10 + c[9])
            {
                strcpy(line, "push ");
                tohex(line + 5, c + 10, c[9]);
                addline(k, line);
                if (save(k))
                {
                    r[9] = c[9];
                    len = 10;
                }
            }
            break;
        }
    }
    freecard(k);
    pthread_mutex_unlock(&mu);
    return len;
}

/* The IDm a function addresses: the card's; with the check-IDm flag set the given IDm must match it. */
static int target(const u8 *given, u8 *id, int fe)
{
    card_t *k = load();
    if (!k)
    {
        return fail(fe, 157);
    }
    memcpy(id, k->idm, 8);
    freecard(k);
    if (checkidm && (!given || memcmp(given, id, 8)))
    {
        return fail(1049, 157);
    }
    return 1;
}

static int pollcard(const u8 *sc, u8 *idm, u8 *pmm)
{
    u8 p[5] = { 0x00, sc ? sc[0] : 0xFF, sc ? sc[1] : 0xFF, 0x00, 0x00 }, r[256];
    if (card_cmd(p, 5, r) < 17)
    {
        return fail(1036, 157);
    }
    memcpy(pidm, r + 1, 8);
    memcpy(ppmm, r + 9, 8);
    polled = 1;
    if (idm)
    {
        memcpy(idm, pidm, 8);
    }
    if (pmm)
    {
        memcpy(pmm, ppmm, 8);
    }
    return 1;
}

/* Sends command code cmd with IDm and extra bytes; returns the response length or 0 after failing with fe. */
static int simple(const u8 *idm, u8 cmd, const u8 *extra, int ne, u8 *r, int fe)
{
    u8 p[256];
    int n;
    if (!target(idm, p + 1, fe))
    {
        return 0;
    }
    p[0] = cmd;
    if (ne)
    {
        memcpy(p + 9, extra, ne);
    }
    if (!(n = card_cmd(p, 9 + ne, r)))
    {
        fail(fe, 157);
    }
    return n;
}

static int listlen(const u8 *bl, int nb)
{
    int i, p = 0;
    for (i = 0; i < nb; i++)
    {
        p += (bl[p] & 0x80) ? 2 : 3;
    }
    return p;
}

static u8 block_op(const u8 *idm, int ns, const u8 *sl, int nb, const u8 *bl, const u8 *wdata, u8 *sf1, u8 *sf2, u8 *rn, u8 *rdata)
{
    int fe = wdata ? 1043 : 1042, n = 10 + 2 * ns + 1, L;
    u8 p[600], r[256];
    if (!target(idm, p + 1, fe))
    {
        return 0;
    }
    L = (ns >= 1 && ns <= 16 && nb >= 1 && nb <= 15 && sl && bl) ? listlen(bl, nb) : 0;
    if (!L || n + L + (wdata ? 16 * nb : 0) > 254)
    {
        put(sf1, 0xFF);
        put(sf2, (ns < 1 || ns > 16) ? 0xA1 : 0xA2);
        return fail(fe, 159);
    }
    p[0] = wdata ? 0x08 : 0x06;
    p[9] = ns;
    memcpy(p + 10, sl, 2 * ns);
    p[n - 1] = nb;
    memcpy(p + n, bl, L);
    n += L;
    if (wdata)
    {
        memcpy(p + n, wdata, 16 * nb);
        n += 16 * nb;
    }
    if (!card_cmd(p, n, r))
    {
        return fail(fe, 157);
    }
    put(sf1, r[9]);
    put(sf2, r[10]);
    if (r[9])
    {
        return fail(fe, 159);
    }
    if (!wdata)
    {
        put(rn, r[11]);
        if (rdata)
        {
            memcpy(rdata, r + 12, 16 * r[11]);
        }
    }
    return ok();
}

static u8 packet(const u8 *c, int len, u8 *rsp, u8 *rlen, int fe)
{
    u8 r[256];
    int n;
    if (!ready(1))
    {
        return 0;
    }
    if (!c || len < 2)
    {
        return fail(1002, 102);
    }
    if (!(n = card_cmd(c, len - 1, r)))
    {
        return fail(fe, 160);
    }
    if (rsp)
    {
        memcpy(rsp, r, n);
    }
    put(rlen, n + 1);
    return ok();
}

/* library, settings and errors */

u8 initialize_library(void)
{
    if (inited)
    {
        return fail(1006, 106);
    }
    inited = 1;
    opened = polled = checkidm = 0;
    timeout = 1000;
    retries = 3;
    return ok();
}

u8 dispose_library(void)
{
    if (!inited)
    {
        return fail(1005, 105);
    }
    inited = opened = polled = 0;
    return ok();
}

static u8 text(char *out, const char *s)
{
    if (!ready(0))
    {
        return 0;
    }
    if (out)
    {
        strcpy(out, s);
    }
    return ok();
}

u8 get_version_information(char *v)
{
    return text(v, "FeliCa Library Stand-in 1.0");
}

u8 get_copyright_information(char *c)
{
    return text(c, "FeliCa Library Stand-in for FeliCa Proxy Service tests; not the FeliCa SDK");
}

u8 rw_get_version_information(char *v)
{
    return text(v, "FeliCa RW Library Stand-in 1.0");
}

u8 rw_get_copyright_information(char *c)
{
    return text(c, "FeliCa RW Library Stand-in for FeliCa Proxy Service tests; not the FeliCa SDK");
}

u8 get_version_number(unsigned int *n)
{
    if (!ready(0))
    {
        return 0;
    }
    *n = 100;
    return ok();
}

u8 rw_get_version_number(unsigned int *n)
{
    return get_version_number(n);
}

u8 get_last_error_type(int *e)
{
    *e = lastf;
    return 1;
}

u8 get_last_error_types(int *f, int *r)
{
    *f = lastf;
    *r = lastr;
    return 1;
}

static void errlist(struct all_errors *a, const int *list)
{
    if (a && a->number)
    {
        *a->number = nerr;
    }
    if (a && a->types)
    {
        memcpy(a->types, list, nerr * sizeof(int));
    }
}

u8 get_error_type_list(struct all_errors *f)
{
    errlist(f, flist);
    return 1;
}

u8 get_error_types_list(struct all_errors *f, struct all_errors *r)
{
    errlist(f, flist);
    errlist(r, rlist);
    return 1;
}

u8 clear_error_type_list(void)
{
    nerr = 0;
    return ok();
}

u8 clear_error_types_list(void)
{
    return clear_error_type_list();
}

u8 open_reader_writer_auto(void)
{
    if (!ready(0))
    {
        return 0;
    }
    if (opened)
    {
        return fail(1030, 121);
    }
    opened = 1;
    return ok();
}

u8 close_reader_writer(void)
{
    if (!ready(1))
    {
        return 0;
    }
    opened = polled = 0;
    return ok();
}

u8 reconnect_reader_writer(void)
{
    return ready(1) ? ok() : 0;
}

u8 reader_writer_is_alive(int *alive)
{
    if (!ready(0))
    {
        return 0;
    }
    *alive = opened;
    return ok();
}

u8 reader_writer_is_open(int *open)
{
    if (!ready(0))
    {
        return 0;
    }
    *open = opened;
    return ok();
}

u8 get_device_information(u8 *type, u8 *connect)
{
    if (!ready(1))
    {
        return 0;
    }
    put(type, 1);
    put(connect, 1);
    return ok();
}

u8 set_time_out(unsigned int t)
{
    if (!ready(0))
    {
        return 0;
    }
    if (t < 1 || t > 60000)
    {
        return fail(1022, 122);
    }
    timeout = t;
    return ok();
}

u8 get_time_out(unsigned int *t)
{
    if (!ready(0))
    {
        return 0;
    }
    *t = timeout;
    return ok();
}

u8 set_retry_count(unsigned int n)
{
    if (!ready(0))
    {
        return 0;
    }
    if (n > 100)
    {
        return fail(1024, 102);
    }
    retries = n;
    return ok();
}

u8 get_retry_count(unsigned int *n)
{
    if (!ready(0))
    {
        return 0;
    }
    *n = retries;
    return ok();
}

u8 set_check_idm_flag(int flag)
{
    if (!ready(0))
    {
        return 0;
    }
    checkidm = flag != 0;
    return ok();
}

/* card functions */

u8 polling_and_get_card_information(struct polling *pl, u8 *number_of_cards, struct card_info *ci)
{
    if (!ready(1) || !pollcard(pl->system_code, ci->card_idm, ci->card_pmm))
    {
        return 0;
    }
    put(number_of_cards, 1);
    return ok();
}

u8 rw_polling(const u8 *system_code, u8 time_slot, u8 *number_of_cards, u8 *idm, u8 *pmm)
{
    if (!ready(1) || !pollcard(system_code, idm, pmm))
    {
        return 0;
    }
    put(number_of_cards, 1);
    return ok();
}

u8 rw_get_last_card_information(u8 index, u8 *idm, u8 *pmm)
{
    if (!ready(1))
    {
        return 0;
    }
    if (!polled)
    {
        return fail(1046, 158);
    }
    if (index != 0)
    {
        return fail(1048, 158);
    }
    memcpy(idm, pidm, 8);
    memcpy(pmm, ppmm, 8);
    return ok();
}

static u8 request_service(const u8 *idm, u8 ns, const u8 *sl, u8 *rn, u8 *kv)
{
    u8 e[65], r[256];
    if (ns < 1 || ns > 32 || !sl)
    {
        return fail(1002, 102);
    }
    e[0] = ns;
    memcpy(e + 1, sl, 2 * ns);
    if (!simple(idm, 0x02, e, 1 + 2 * ns, r, 1038))
    {
        return 0;
    }
    put(rn, r[9]);
    if (kv)
    {
        memcpy(kv, r + 10, 2 * r[9]);
    }
    return ok();
}

u8 polling_and_request_service(struct polling *pl, struct in_service *in, struct card_info *ci, struct out_service *out)
{
    if (!ready(1) || !pollcard(pl->system_code, ci->card_idm, ci->card_pmm))
    {
        return 0;
    }
    return request_service(in->card_idm, in->number_of_services, in->service_code_list, out->result_number_of_services, out->service_key_version_list);
}

u8 rw_request_service(const u8 *idm, u8 ns, const u8 *sl, u8 *rn, u8 *kv)
{
    return ready(1) ? request_service(idm, ns, sl, rn, kv) : 0;
}

static u8 request_system_code(const u8 *idm, u8 *n, u8 *list)
{
    u8 r[256];
    if (!simple(idm, 0x0C, NULL, 0, r, 1047))
    {
        return 0;
    }
    *n = r[9];
    if (list)
    {
        memcpy(list, r + 10, 2 * r[9]);
    }
    return ok();
}

u8 polling_and_request_system_code(struct polling *pl, struct in_system *in, struct card_info *ci, struct out_system *out)
{
    if (!ready(1) || !pollcard(pl->system_code, ci->card_idm, ci->card_pmm))
    {
        return 0;
    }
    return request_system_code(in->card_idm, &out->number_of_system_codes, out->system_code_list);
}

u8 rw_request_response(const u8 *idm, u8 *mode)
{
    u8 r[256];
    if (!ready(1) || !simple(idm, 0x04, NULL, 0, r, 1037))
    {
        return 0;
    }
    put(mode, r[9]);
    return ok();
}

u8 read_block_without_encryption(struct in_read *in, struct out_read *out)
{
    if (!ready(1))
    {
        return 0;
    }
    return block_op(in->card_idm, in->number_of_services, in->service_code_list, in->number_of_blocks, in->block_list, NULL,
                    out->status_flag_1, out->status_flag_2, out->result_number_of_blocks, out->block_data);
}

u8 polling_and_read_block_without_encryption(struct polling *pl, struct in_read *in, struct card_info *ci, struct out_read *out)
{
    if (!ready(1) || !pollcard(pl->system_code, ci->card_idm, ci->card_pmm))
    {
        return 0;
    }
    return read_block_without_encryption(in, out);
}

u8 polling_and_read_service_without_encryption(struct polling *pl, struct in_read *in, struct card_info *ci, struct out_read *out)
{
    return polling_and_read_block_without_encryption(pl, in, ci, out);
}

u8 rw_read_block_without_encryption(const u8 *idm, u8 ns, const u8 *sl, u8 nb, const u8 *bl, u8 *sf1, u8 *sf2, u8 *rn, u8 *data)
{
    put(sf1, 0);
    put(sf2, 0);
    put(rn, 0);
    return ready(1) ? block_op(idm, ns, sl, nb, bl, NULL, sf1, sf2, rn, data) : 0;
}

u8 write_block_without_encryption(struct in_write *in, struct out_write *out)
{
    if (!ready(1))
    {
        return 0;
    }
    return block_op(in->card_idm, in->number_of_services, in->service_code_list, in->number_of_blocks, in->block_list,
                    in->block_data, out->status_flag_1, out->status_flag_2, NULL, NULL);
}

u8 polling_and_write_block_without_encryption(struct polling *pl, struct in_write *in, struct card_info *ci, struct out_write *out)
{
    if (!ready(1) || !pollcard(pl->system_code, ci->card_idm, ci->card_pmm))
    {
        return 0;
    }
    return write_block_without_encryption(in, out);
}

u8 polling_and_write_service_without_encryption(struct polling *pl, struct in_write *in, struct card_info *ci, struct out_write *out)
{
    return polling_and_write_block_without_encryption(pl, in, ci, out);
}

u8 rw_write_block_without_encryption(const u8 *idm, u8 ns, const u8 *sl, u8 nb, const u8 *bl, const u8 *data, u8 *sf1, u8 *sf2)
{
    put(sf1, 0);
    put(sf2, 0);
    return ready(1) ? block_op(idm, ns, sl, nb, bl, data, sf1, sf2, NULL, NULL) : 0;
}

u8 dumb(struct in_dumb *in, struct out_dumb *out)
{
    return packet(in->card_command_packet_data, in->card_command_packet_length, out->card_response_packet_data, out->card_response_packet_length, 1044);
}

u8 rw_dumb(unsigned int time_out, unsigned int retry_count, const u8 *cmd, u8 len, u8 *rsp, u8 *rlen)
{
    return packet(cmd, len, rsp, rlen, 1044);
}

u8 rw_communicate_thru(unsigned int time_out, unsigned int retry_count, const u8 *cmd, u8 len, u8 *rsp, u8 *rlen)
{
    return packet(cmd, len, rsp, rlen, 1044);
}

u8 rw_get_container_issue_information(const u8 *idm, u8 *info)
{
    u8 r[256];
    if (!ready(1) || !simple(idm, 0x22, NULL, 0, r, 1047))
    {
        return 0;
    }
    memcpy(info, r + 9, 16);
    return ok();
}

u8 rw_push(const u8 *idm, u8 len, const u8 *data)
{
    u8 e[256], r[256];
    if (!ready(1))
    {
        return 0;
    }
    if (len > 244 || (len && !data))
    {
        return fail(1002, 102);
    }
    e[0] = len;
    if (len)
    {
        memcpy(e + 1, data, len);
    }
    return simple(idm, 0xB0, e, 1 + len, r, 1053) ? ok() : 0;
}

u8 rw_activate_2(const u8 *idm, const u8 *action_flag, u8 *status)
{
    u8 e = action_flag ? action_flag[0] : 0, r[256];
    if (!ready(1) || !simple(idm, 0xA4, &e, 1, r, 1053))
    {
        return 0;
    }
    put(status, r[9]);
    return ok();
}
