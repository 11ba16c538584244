/* Stand-in for the messaging server's native library jalribexad.dll / jalribexad32.dll: its own
 * install of failover and receive connectors (FailoverConnectorInstall, ReceiveConnectorInstall,
 * ReceiveConnectorDelete). Built into the same libjalribexad.so as jalribexad.c.
 * The mail server's install is played against the directory stand-in (stubs/ad/samba-ad.sh) with
 * the ldap-utils commands: the receive connector is the object
 *   CN=Failover-<ComponentServer>,CN=SMTP Receive Connectors,CN=Protocols,<install server's DN>
 * (objectClass msExchSmtpReceiveConnector), where the connector dialog's server list looks for it.
 * Settings as samba-ad.sh names them: AD_SERVER [127.0.0.1], AD_REALM [OFFICEMASTER.TEST],
 * AD_ADMIN_USER [Administrator], AD_ADMIN_PASSWORD [OfficeMaster-Adm1n].
 * Returns: 1 done, 0 failed (server not found, object exists or cannot be written),
 * 2 (delete) no such connector on that server. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <unistd.h>
#include <sys/types.h>
#include <sys/wait.h>

#define JRC_DN 2048

static const char *jrc_env(const char *name, const char *def)
{
    const char *v = getenv(name);
    return (v && *v) ? v : def;
}

/* "ldap://<AD_SERVER>", "<admin>@<realm in lower case>", the password, and the config NC. */
static void jrc_settings(char *uri, char *binddn, char *config, size_t n)
{
    const char *realm = jrc_env("AD_REALM", "OFFICEMASTER.TEST");
    char lower[256];
    size_t i;
    for (i = 0; realm[i] && i < sizeof lower - 1; i++) lower[i] = (char)tolower((unsigned char)realm[i]);
    lower[i] = 0;
    snprintf(uri, n, "ldap://%s", jrc_env("AD_SERVER", "127.0.0.1"));
    if (snprintf(binddn, n, "%s@%s", jrc_env("AD_ADMIN_USER", "Administrator"), lower) >= (int)n) binddn[0] = 0;
    /* DC=a,DC=b from a.b */
    strcpy(config, "CN=Configuration,DC=");
    for (i = 0; lower[i] && strlen(config) < n - 8; i++) {
        if (lower[i] == '.') strcat(config, ",DC=");
        else { size_t l = strlen(config); config[l] = lower[i]; config[l + 1] = 0; }
    }
}

/* Runs an ldap-utils command; writes `input` to its stdin, reads its stdout into `out`.
 * Returns the exit code (-1 when it cannot run). */
static int jrc_run(char *const argv[], const char *input, char *out, size_t outlen)
{
    int in[2], res[2], status = 0;
    pid_t pid;
    if (pipe(in) != 0) return -1;
    if (pipe(res) != 0) { close(in[0]); close(in[1]); return -1; }
    pid = fork();
    if (pid < 0) return -1;
    if (pid == 0) {
        dup2(in[0], 0); dup2(res[1], 1);
        close(in[0]); close(in[1]); close(res[0]); close(res[1]);
        execvp(argv[0], argv);
        _exit(127);
    }
    close(in[0]); close(res[1]);
    if (input) { ssize_t w = write(in[1], input, strlen(input)); (void)w; }
    close(in[1]);
    size_t got = 0;
    ssize_t r;
    char sink[512];
    while (out && got < outlen - 1 && (r = read(res[0], out + got, outlen - 1 - got)) > 0) got += (size_t)r;
    if (out) out[got] = 0;
    while (read(res[0], sink, sizeof sink) > 0) {}
    close(res[0]);
    waitpid(pid, &status, 0);
    return WIFEXITED(status) ? WEXITSTATUS(status) : -1;
}

/* Escapes a value for an LDAP filter (RFC 4515) or for an RDN (RFC 4514). */
static void jrc_escape(const char *s, char *out, size_t n, int rdn)
{
    size_t o = 0;
    for (; s && *s && o + 4 < n; s++) {
        unsigned char c = (unsigned char)*s;
        if (!rdn && (c == '*' || c == '(' || c == ')' || c == '\\')) o += (size_t)snprintf(out + o, n - o, "\\%02x", c);
        else if (rdn && strchr(",+\"\\<>;=#", c)) { out[o++] = '\\'; out[o++] = (char)c; }
        else out[o++] = (char)c;
    }
    out[o] = 0;
}

/* The DN of the Exchange server object named `server`, from the configuration NC. */
static int jrc_server_dn(const char *server, char *dn, size_t n)
{
    char uri[256], bind[256], config[512], esc[512], filter[700], out[8192];
    jrc_settings(uri, bind, config, sizeof uri);
    if (!server || !*server) return 0;
    jrc_escape(server, esc, sizeof esc, 0);
    snprintf(filter, sizeof filter, "(&(objectClass=msExchExchangeServer)(cn=%s))", esc);
    char *argv[] = { "ldapsearch", "-x", "-LLL", "-o", "ldif-wrap=no", "-H", uri, "-D", bind,
        "-w", (char *)jrc_env("AD_ADMIN_PASSWORD", "OfficeMaster-Adm1n"), "-b", config, filter, "1.1", NULL };
    if (jrc_run(argv, NULL, out, sizeof out) != 0) return 0;
    char *line = strstr(out, "dn: ");
    if (!line) return 0;
    line += 4;
    size_t l = strcspn(line, "\r\n");
    if (l == 0 || l >= n) return 0;
    memcpy(dn, line, l);
    dn[l] = 0;
    return 1;
}

/* The receive connector's DN on `server`: 1 when the server exists. */
static int jrc_connector_dn(const char *name, const char *server, char *dn, size_t n)
{
    char srv[JRC_DN], rdn[512];
    if (!name || !*name || !jrc_server_dn(server, srv, sizeof srv)) return 0;
    jrc_escape(name, rdn, sizeof rdn, 1);
    return snprintf(dn, n, "CN=%s,CN=SMTP Receive Connectors,CN=Protocols,%s", rdn, srv) < (int)n;
}

static int jrc_install(const char *ComponentServer, const char *InstallServer)
{
    char uri[256], bind[256], config[512], name[300], dn[JRC_DN], ldif[JRC_DN + 200];
    if (!ComponentServer || !*ComponentServer) return 0;
    snprintf(name, sizeof name, "Failover-%s", ComponentServer);
    if (!jrc_connector_dn(name, InstallServer, dn, sizeof dn)) return 0;
    jrc_settings(uri, bind, config, sizeof uri);
    snprintf(ldif, sizeof ldif, "dn: %s\nchangetype: add\nobjectClass: top\nobjectClass: msExchSmtpReceiveConnector\n\n", dn);
    char *argv[] = { "ldapmodify", "-x", "-H", uri, "-D", bind,
        "-w", (char *)jrc_env("AD_ADMIN_PASSWORD", "OfficeMaster-Adm1n"), NULL };
    return jrc_run(argv, ldif, NULL, 0) == 0 ? 1 : 0;
}

/* Language: 1 German, 2 default (the messages of the real install; none here). MainServer, Port
 * and the service account are the mail server's own settings of the connector. */
int FailoverConnectorInstall(int Language, const char *ComponentServer, const char *MainServer, const char *InstallServer,
                             int Port, const char *SvcAccount, const char *SvcPassword)
{
    (void)Language; (void)MainServer; (void)Port; (void)SvcAccount; (void)SvcPassword;
    return jrc_install(ComponentServer, InstallServer);
}

int ReceiveConnectorInstall(int Language, const char *ComponentServer, const char *MainServer, const char *InstallServer,
                            int Port, const char *SvcAccount, const char *SvcPassword)
{
    (void)Language; (void)MainServer; (void)Port; (void)SvcAccount; (void)SvcPassword;
    return jrc_install(ComponentServer, InstallServer);
}

int ReceiveConnectorDelete(int Language, const char *CommonName, const char *InstallServer)
{
    char uri[256], bind[256], config[512], dn[JRC_DN];
    (void)Language;
    if (!jrc_connector_dn(CommonName, InstallServer, dn, sizeof dn)) return 0;
    jrc_settings(uri, bind, config, sizeof uri);
    char *argv[] = { "ldapdelete", "-x", "-H", uri, "-D", bind,
        "-w", (char *)jrc_env("AD_ADMIN_PASSWORD", "OfficeMaster-Adm1n"), dn, NULL };
    int rc = jrc_run(argv, NULL, NULL, 0);
    if (rc == 0) return 1;
    return rc == 32 ? 2 : 0; /* 32: no such object */
}
