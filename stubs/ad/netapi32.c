/* Stand-in for Windows Netapi32.dll: DsGetDcName (plain, A and W entry points) and
 * NetApiBufferFree, as the extension snap-in's DSGetDCName/WinAPIDCService.cs calls them. It
 * describes the local Samba AD DC (stubs/ad/samba-ad.sh) from environment settings, defaults
 * in brackets:
 *   AD_DOMAIN [OFFICEMASTER]   NetBIOS domain name
 *   AD_REALM  [OFFICEMASTER.TEST]  DNS domain (lower-cased in results), also the forest name
 *   AD_HOST   [DC1]            DC host name;  AD_SERVER [127.0.0.1]  DC address
 *   AD_SITE   [Default-First-Site-Name]
 * Mono on Linux marshals CharSet.Auto / LPTStr as UTF-8, so "DsGetDcName" and "DsGetDcNameA"
 * take and return UTF-8; "DsGetDcNameW" takes and returns UTF-16 (Windows WCHAR).
 * Build: make -C stubs/ad   (gcc -shared -fPIC -o libnetapi32.so netapi32.c) */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

#define NERR_Success            0
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_NO_SUCH_DOMAIN    1355

#define DS_RETURN_DNS_NAME      0x40000000u
#define DS_RETURN_FLAT_NAME     0x80000000u
#define DS_INET_ADDRESS         1u

/* DOMAIN_CONTROLLER_INFO flags */
#define DS_PDC_FLAG             0x00000001u
#define DS_GC_FLAG              0x00000004u
#define DS_LDAP_FLAG            0x00000008u
#define DS_DS_FLAG              0x00000010u
#define DS_KDC_FLAG             0x00000020u
#define DS_CLOSEST_FLAG         0x00000080u
#define DS_WRITABLE_FLAG        0x00000100u
#define DS_DNS_CONTROLLER_FLAG  0x20000000u
#define DS_DNS_DOMAIN_FLAG      0x40000000u
#define DS_DNS_FOREST_FLAG      0x80000000u

typedef uint16_t WCHAR;
typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;

/* Same layout as the Win32 DOMAIN_CONTROLLER_INFO (A and W differ only in the string type). */
typedef struct {
    void    *DomainControllerName;
    void    *DomainControllerAddress;
    uint32_t DomainControllerAddressType;
    GUID     DomainGuid;
    void    *DomainName;
    void    *DnsForestName;
    uint32_t Flags;
    void    *DcSiteName;
    void    *ClientSiteName;
} DOMAIN_CONTROLLER_INFO;

#define NSTR 7
#define SLEN 512

static const char *env(const char *name, const char *def)
{
    const char *v = getenv(name);
    return (v && *v) ? v : def;
}

static void lower(char *s) { for (; *s; s++) *s = (char)tolower((unsigned char)*s); }

/* Fills the seven strings (UTF-8) in struct order; returns nonzero if DomainName is not ours. */
static int describe(const char *domain, uint32_t flags, char out[NSTR][SLEN], uint32_t *dcflags)
{
    char realm[256];
    const char *flat = env("AD_DOMAIN", "OFFICEMASTER");
    const char *host = env("AD_HOST", "DC1");
    const char *site = env("AD_SITE", "Default-First-Site-Name");
    int flatnames = (flags & DS_RETURN_FLAT_NAME) && !(flags & DS_RETURN_DNS_NAME);

    strncpy(realm, env("AD_REALM", "OFFICEMASTER.TEST"), sizeof realm - 1);
    realm[sizeof realm - 1] = 0;
    lower(realm);
    if (domain && *domain && strcasecmp(domain, flat) != 0 && strcasecmp(domain, realm) != 0)
        return 1;

    if (flatnames)
        snprintf(out[0], SLEN, "\\\\%s", host);
    else
        snprintf(out[0], SLEN, "\\\\%s.%s", host, realm);
    snprintf(out[1], SLEN, "\\\\%s", env("AD_SERVER", "127.0.0.1"));
    snprintf(out[2], SLEN, "%s", flatnames ? flat : realm);
    snprintf(out[3], SLEN, "%s", realm);
    snprintf(out[4], SLEN, "%s", site);
    snprintf(out[5], SLEN, "%s", site);
    out[6][0] = 0;
    if (!flatnames) lower(out[0]);

    *dcflags = DS_PDC_FLAG | DS_GC_FLAG | DS_LDAP_FLAG | DS_DS_FLAG | DS_KDC_FLAG |
               DS_CLOSEST_FLAG | DS_WRITABLE_FLAG | DS_DNS_FOREST_FLAG;
    if (!flatnames) *dcflags |= DS_DNS_CONTROLLER_FLAG | DS_DNS_DOMAIN_FLAG;
    return 0;
}

/* UTF-8 result: one malloc'd block holding the struct and its strings. */
static uint32_t build_utf8(const char *domain, uint32_t flags, DOMAIN_CONTROLLER_INFO **res)
{
    char s[NSTR][SLEN];
    uint32_t dcflags;
    size_t len = sizeof(DOMAIN_CONTROLLER_INFO);
    DOMAIN_CONTROLLER_INFO *info;
    char *p;
    void **slots[6];
    int i;

    if (!res) return 87; /* ERROR_INVALID_PARAMETER */
    *res = NULL;
    if (describe(domain, flags, s, &dcflags)) return ERROR_NO_SUCH_DOMAIN;
    for (i = 0; i < 6; i++) len += strlen(s[i]) + 1;
    info = calloc(1, len);
    if (!info) return ERROR_NOT_ENOUGH_MEMORY;
    slots[0] = &info->DomainControllerName; slots[1] = &info->DomainControllerAddress;
    slots[2] = &info->DomainName;           slots[3] = &info->DnsForestName;
    slots[4] = &info->DcSiteName;           slots[5] = &info->ClientSiteName;
    p = (char *)(info + 1);
    for (i = 0; i < 6; i++) {
        strcpy(p, s[i]);
        *slots[i] = p;
        p += strlen(s[i]) + 1;
    }
    info->DomainControllerAddressType = DS_INET_ADDRESS;
    info->Flags = dcflags;
    *res = info;
    return NERR_Success;
}

uint32_t DsGetDcNameA(const char *ComputerName, const char *DomainName, const GUID *DomainGuid,
                      const char *SiteName, uint32_t Flags, DOMAIN_CONTROLLER_INFO **DomainControllerInfo)
{
    (void)ComputerName; (void)DomainGuid; (void)SiteName;
    return build_utf8(DomainName, Flags, DomainControllerInfo);
}

uint32_t DsGetDcName(const char *ComputerName, const char *DomainName, const GUID *DomainGuid,
                     const char *SiteName, uint32_t Flags, DOMAIN_CONTROLLER_INFO **DomainControllerInfo)
{
    return DsGetDcNameA(ComputerName, DomainName, DomainGuid, SiteName, Flags, DomainControllerInfo);
}

/* UTF-16 <-> UTF-8 for the W entry point (names here are ASCII; BMP is enough). */
static void w_to_utf8(const WCHAR *w, char *out, size_t n)
{
    size_t o = 0;
    for (; w && *w && o + 4 < n; w++) {
        WCHAR c = *w;
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = (char)(0xC0 | (c >> 6)); out[o++] = (char)(0x80 | (c & 0x3F)); }
        else { out[o++] = (char)(0xE0 | (c >> 12)); out[o++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[o++] = (char)(0x80 | (c & 0x3F)); }
    }
    out[o] = 0;
}

static size_t utf8_to_w(const char *s, WCHAR *out)
{
    const unsigned char *u = (const unsigned char *)s;
    size_t o = 0;
    while (*u) {
        if (*u < 0x80) { if (out) out[o] = *u; u++; }
        else if ((*u & 0xE0) == 0xC0 && u[1]) { if (out) out[o] = (WCHAR)(((u[0] & 0x1F) << 6) | (u[1] & 0x3F)); u += 2; }
        else if ((*u & 0xF0) == 0xE0 && u[1] && u[2]) { if (out) out[o] = (WCHAR)(((u[0] & 0x0F) << 12) | ((u[1] & 0x3F) << 6) | (u[2] & 0x3F)); u += 3; }
        else { if (out) out[o] = '?'; u++; }
        o++;
    }
    if (out) out[o] = 0;
    return o + 1;
}

uint32_t DsGetDcNameW(const WCHAR *ComputerName, const WCHAR *DomainName, const GUID *DomainGuid,
                      const WCHAR *SiteName, uint32_t Flags, DOMAIN_CONTROLLER_INFO **DomainControllerInfo)
{
    char domain[256];
    DOMAIN_CONTROLLER_INFO *a, *info;
    void **src[6], **dst[6];
    size_t len = sizeof(DOMAIN_CONTROLLER_INFO);
    WCHAR *p;
    uint32_t rc;
    int i;

    (void)ComputerName; (void)DomainGuid; (void)SiteName;
    w_to_utf8(DomainName, domain, sizeof domain);
    rc = build_utf8(domain, Flags, &a);
    if (rc != NERR_Success) { if (DomainControllerInfo) *DomainControllerInfo = NULL; return rc; }
    src[0] = &a->DomainControllerName; src[1] = &a->DomainControllerAddress;
    src[2] = &a->DomainName;           src[3] = &a->DnsForestName;
    src[4] = &a->DcSiteName;           src[5] = &a->ClientSiteName;
    for (i = 0; i < 6; i++) len += utf8_to_w((const char *)*src[i], NULL) * sizeof(WCHAR);
    info = calloc(1, len);
    if (!info) { free(a); *DomainControllerInfo = NULL; return ERROR_NOT_ENOUGH_MEMORY; }
    *info = *a;
    dst[0] = &info->DomainControllerName; dst[1] = &info->DomainControllerAddress;
    dst[2] = &info->DomainName;           dst[3] = &info->DnsForestName;
    dst[4] = &info->DcSiteName;           dst[5] = &info->ClientSiteName;
    p = (WCHAR *)(info + 1);
    for (i = 0; i < 6; i++) {
        *dst[i] = p;
        p += utf8_to_w((const char *)*src[i], p);
    }
    free(a);
    *DomainControllerInfo = info;
    return NERR_Success;
}

uint32_t NetApiBufferFree(void *Buffer)
{
    free(Buffer);
    return NERR_Success;
}
