/* Stand-in for the messaging server's native library jalribexad.dll / jalribexad32.dll: the cloud
 * mailbox's per-user configuration (Get/SetUserConfiguration, ...Ex, ...OAuth) that the product
 * keeps through the mail server's web service. Mapped with a Mono dllmap in the extension
 * snap-in's .dll.config. The receive/failover connector installs are in jalribexad_connectors.c.
 *
 * The web service is played against the cloud tenant file (O365_TENANT_FILE, default tenant.json
 * beside this library): the service account must be the file's admin with its password (OAuth:
 * its tenant id, the admin as application id and the password as secret), and the address must be
 * one of the file's recipients (any of its addresses). Each mailbox's configuration chain
 * ("KEY=value##KEY=value") is kept in a file of its own, named by the mailbox's primary address,
 * in the store folder that EWS_CONFIG_STORE names (default
 * /var/tmp/officemaster-ews). Errors fill the text and the Windows error code the callers read;
 * a mailbox with no chain yet reports ERROR_NOTFOUND. */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NOTFOUND 1168
#define ERROR_NO_SUCH_USER 1317
#define ERROR_LOGON_FAILURE 1326
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_WRITE_FAULT 29

typedef struct { char *text; unsigned code; } result;

static void fail(result *r, unsigned code, const char *format, const char *arg)
{
    r->code = code;
    snprintf(r->text, 1024, format, arg ? arg : "");
}

static char *read_file(const char *path)
{
    FILE *fp = fopen(path, "rb");
    char *data;
    long size;
    if (!fp)
        return NULL;
    fseek(fp, 0, SEEK_END);
    size = ftell(fp);
    fseek(fp, 0, SEEK_SET);
    data = malloc(size + 1);
    size = (long)fread(data, 1, size, fp);
    data[size] = 0;
    fclose(fp);
    return data;
}

static char *tenant_file(void)
{
    static char path[4096];
    const char *env = getenv("O365_TENANT_FILE");
    Dl_info info;
    char *slash;
    if (env && *env)
        return read_file(env);
    if (!dladdr((void *)tenant_file, &info) || !info.dli_fname)
        return NULL;
    snprintf(path, sizeof(path) - 16, "%s", info.dli_fname);
    slash = strrchr(path, '/');
    strcpy(slash ? slash + 1 : path, "tenant.json");
    return read_file(path);
}

/* The string value of the first "name" after from, copied into out ("" when missing). */
static const char *json_string(const char *from, const char *name, char *out, size_t size)
{
    char key[128];
    const char *p, *end;
    size_t n;
    out[0] = 0;
    snprintf(key, sizeof(key), "\"%s\"", name);
    if (!from || !(p = strstr(from, key)) || !(p = strchr(p + strlen(key), '"')))
        return NULL;
    end = strchr(++p, '"');
    n = end ? (size_t)(end - p) : 0;
    if (n >= size)
        n = size - 1;
    memcpy(out, p, n);
    out[n] = 0;
    return end;
}

/* Finds the recipient of the file that has this address, as a quoted string value or a proxy
 * address, and copies its primary address (the mailbox's key in the store) into primary. */
static int find_recipient(const char *tenant, const char *address, char *primary, size_t size)
{
    const char *p = strstr(tenant, "\"Recipients\"");
    size_t n = strlen(address);
    if (!p || n == 0)
        return 0;
    for (; (p = strchr(p, '"')) != NULL; p++)
    {
        const char *value = p + 1, *colon = strchr(value, ':'), *start;
        if (colon && colon < value + 6 && colon < strchr(value, '"'))
            value = colon + 1;
        if (strncasecmp(value, address, n) != 0 || value[n] != '"')
            continue;
        for (start = p; start > tenant && *start != '{'; start--)
            ;
        json_string(start, "PrimarySmtpAddress", primary, size);
        if (!primary[0] || strchr(primary, '/'))
            snprintf(primary, size, "%s", address);
        return 1;
    }
    return 0;
}

/* The account checks of the web service. tenantId NULL: a basic logon. */
static int logon(result *r, const char *tenant, const char *tenantId, const char *user, const char *password, const char *address,
                 char *primary, size_t size)
{
    char admin[256], secret[256], id[128];
    const char *block = strstr(tenant, "\"Admin\"");
    json_string(block, "UserPrincipalName", admin, sizeof(admin));
    json_string(block, "Password", secret, sizeof(secret));
    json_string(tenant, "TenantId", id, sizeof(id));
    if (tenantId && strcasecmp(tenantId, id) != 0)
        fail(r, ERROR_LOGON_FAILURE, "AADSTS90002: Tenant '%s' not found.", tenantId);
    else if (!user || !password || strcasecmp(user, admin) != 0 || strcmp(password, secret) != 0)
        fail(r, ERROR_LOGON_FAILURE, "The request failed with HTTP status 401: Unauthorized (%s).", user);
    else if (!address || !find_recipient(tenant, address, primary, size))
        fail(r, ERROR_NO_SUCH_USER, "The SMTP address has no mailbox associated with it (%s).", address);
    else
        return 1;
    return 0;
}

static void store_path(const char *address, char *path, size_t size)
{
    const char *store = getenv("EWS_CONFIG_STORE");
    size_t i, n;
    snprintf(path, size, "%s/", store && *store ? store : "/var/tmp/officemaster-ews");
    mkdir(path, 0777);
    n = strlen(path);
    for (i = 0; address[i] && n + 1 < size; i++)
        path[n++] = (char)tolower((unsigned char)address[i]);
    path[n] = 0;
}

static int get_chain(const char *tenantId, const char *user, const char *password, const char *address,
                     char *chain, int cch, char *errorText, int ccErrorText, unsigned *errorCode)
{
    char text[1024] = "", path[4096], primary[512];
    result r = { text, 0 };
    char *tenant = tenant_file(), *data = NULL;
    int ret = -1;
    if (chain && cch > 0)
        chain[0] = 0;
    if (!tenant)
        fail(&r, ERROR_FILE_NOT_FOUND, "The tenant file cannot be read.%s", NULL);
    else if (logon(&r, tenant, tenantId, user, password, address, primary, sizeof(primary)))
    {
        store_path(primary, path, sizeof(path));
        if (!(data = read_file(path)))
            fail(&r, ERROR_NOTFOUND, "Element not found.%s", NULL), ret = 0;
        else if ((int)strlen(data) >= cch)
            fail(&r, ERROR_INSUFFICIENT_BUFFER, "The data area passed to a system call is too small.%s", NULL);
        else
            strcpy(chain, data), ret = 1;
    }
    if (errorText && ccErrorText > 0)
        snprintf(errorText, ccErrorText, "%s", text);
    if (errorCode)
        *errorCode = r.code;
    free(tenant);
    free(data);
    return ret;
}

/* 1 success, 2 created, 3 updated, 0 not found, -1 error. */
static int set_chain(const char *tenantId, const char *user, const char *password, const char *address,
                     const char *chain, char *errorText, int ccErrorText, unsigned *errorCode)
{
    char text[1024] = "", path[4096], primary[512];
    result r = { text, 0 };
    char *tenant = tenant_file();
    struct stat st;
    FILE *fp;
    int ret = -1;
    if (!tenant)
        fail(&r, ERROR_FILE_NOT_FOUND, "The tenant file cannot be read.%s", NULL);
    else if (logon(&r, tenant, tenantId, user, password, address, primary, sizeof(primary)))
    {
        store_path(primary, path, sizeof(path));
        ret = stat(path, &st) == 0 ? 3 : 2;
        if (!(fp = fopen(path, "wb")))
            fail(&r, ERROR_WRITE_FAULT, "The configuration cannot be stored: %s", strerror(errno)), ret = -1;
        else
        {
            fputs(chain ? chain : "", fp);
            fclose(fp);
        }
    }
    else if (r.code == ERROR_NO_SUCH_USER)
        ret = 0;
    if (errorText && ccErrorText > 0)
        snprintf(errorText, ccErrorText, "%s", text);
    if (errorCode)
        *errorCode = r.code;
    free(tenant);
    return ret;
}

int GetUserConfiguration(const char *Uri, const char *Server, int SSL, int IgnoreCert, const char *Username,
                         const char *Password, const char *Address, char *ConfigurationChain, int ccConfigurationChain)
{
    return get_chain(NULL, Username, Password, Address, ConfigurationChain, ccConfigurationChain, NULL, 0, NULL);
}

int SetUserConfiguration(const char *Uri, const char *Server, int SSL, int IgnoreCert, const char *Username,
                         const char *Password, const char *Address, const char *ConfigurationChain)
{
    return set_chain(NULL, Username, Password, Address, ConfigurationChain, NULL, 0, NULL);
}

int GetUserConfigurationEx(const char *Uri, const char *Server, int SSL, int IgnoreCert, const char *Username,
                           const char *Password, const char *Address, char *ConfigurationChain, int ccConfigurationChain,
                           char *ErrorText, int ccErrorText, unsigned *pErrorCode)
{
    return get_chain(NULL, Username, Password, Address, ConfigurationChain, ccConfigurationChain, ErrorText, ccErrorText, pErrorCode);
}

int SetUserConfigurationEx(const char *Uri, const char *Server, int SSL, int IgnoreCert, const char *Username,
                           const char *Password, const char *Address, const char *ConfigurationChain,
                           char *ErrorText, int ccErrorText, unsigned *pErrorCode)
{
    return set_chain(NULL, Username, Password, Address, ConfigurationChain, ErrorText, ccErrorText, pErrorCode);
}

int GetUserConfigurationOAuth(const char *Server, const char *Uri, const char *LogonUri, const char *TenantId, int SSL,
                              int IgnoreCert, const char *AppId, const char *Secret, const char *Address,
                              char *ConfigurationChain, int ccConfigurationChain, char *ErrorText, int ccErrorText,
                              unsigned *pErrorCode)
{
    return get_chain(TenantId ? TenantId : "", AppId, Secret, Address, ConfigurationChain, ccConfigurationChain, ErrorText, ccErrorText, pErrorCode);
}

int SetUserConfigurationOAuth(const char *Server, const char *Uri, const char *LogonUri, const char *TenantId, int SSL,
                              int IgnoreCert, const char *AppId, const char *Secret, const char *Address,
                              const char *ConfigurationChain, char *ErrorText, int ccErrorText, unsigned *pErrorCode)
{
    return set_chain(TenantId ? TenantId : "", AppId, Secret, Address, ConfigurationChain, ErrorText, ccErrorText, pErrorCode);
}
