/* Stand-in for the product's native library fadlib2.dll / fadlib232.dll: GetPrirozaCryptPreamble
 * and PrirozaEncrypt (the PIN that CSSnapinHelper writes). Mapped with a Mono dllmap in the
 * extension snap-in's .dll.config. The encoding is one-way: the preamble, then a random 8-byte
 * salt and 128 bytes of PBKDF2-HMAC-SHA1 (12346 rounds) of the PIN, in upper-case hex, the form
 * the snap-in's own PBKDF2 class writes, so a PIN that holds the preamble counts as encoded. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define PREAMBLE "HASH1"
#define ROUNDS 12346
#define SALT_LEN 8
#define KEY_LEN 128

typedef struct { uint32_t h[5]; uint64_t len; uint8_t buf[64]; size_t used; } sha1_ctx;

static uint32_t rol(uint32_t x, int n) { return (x << n) | (x >> (32 - n)); }

static void sha1_block(sha1_ctx *c, const uint8_t *p)
{
    uint32_t w[80], a = c->h[0], b = c->h[1], d = c->h[3], e = c->h[4], cc = c->h[2], f, k, t;
    for (int i = 0; i < 16; i++) w[i] = (uint32_t)p[4 * i] << 24 | p[4 * i + 1] << 16 | p[4 * i + 2] << 8 | p[4 * i + 3];
    for (int i = 16; i < 80; i++) w[i] = rol(w[i - 3] ^ w[i - 8] ^ w[i - 14] ^ w[i - 16], 1);
    for (int i = 0; i < 80; i++) {
        if (i < 20) { f = (b & cc) | (~b & d); k = 0x5A827999; }
        else if (i < 40) { f = b ^ cc ^ d; k = 0x6ED9EBA1; }
        else if (i < 60) { f = (b & cc) | (b & d) | (cc & d); k = 0x8F1BBCDC; }
        else { f = b ^ cc ^ d; k = 0xCA62C1D6; }
        t = rol(a, 5) + f + e + k + w[i];
        e = d; d = cc; cc = rol(b, 30); b = a; a = t;
    }
    c->h[0] += a; c->h[1] += b; c->h[2] += cc; c->h[3] += d; c->h[4] += e;
}

static void sha1_init(sha1_ctx *c)
{
    static const uint32_t h[5] = { 0x67452301, 0xEFCDAB89, 0x98BADCFE, 0x10325476, 0xC3D2E1F0 };
    memcpy(c->h, h, sizeof h); c->len = 0; c->used = 0;
}

static void sha1_update(sha1_ctx *c, const uint8_t *p, size_t n)
{
    c->len += n;
    while (n--) { c->buf[c->used++] = *p++; if (c->used == 64) { sha1_block(c, c->buf); c->used = 0; } }
}

static void sha1_final(sha1_ctx *c, uint8_t out[20])
{
    uint64_t bits = c->len * 8;
    uint8_t pad = 0x80, zero = 0, len[8];
    sha1_update(c, &pad, 1);
    while (c->used != 56) sha1_update(c, &zero, 1);
    for (int i = 0; i < 8; i++) len[i] = (uint8_t)(bits >> (56 - 8 * i));
    sha1_update(c, len, 8);
    for (int i = 0; i < 20; i++) out[i] = (uint8_t)(c->h[i / 4] >> (24 - 8 * (i % 4)));
}

static void hmac_sha1(const uint8_t *key, size_t keylen, const uint8_t *msg, size_t n, uint8_t out[20])
{
    uint8_t k[64] = { 0 }, ipad[64], opad[64], inner[20];
    sha1_ctx c;
    if (keylen > 64) { sha1_init(&c); sha1_update(&c, key, keylen); sha1_final(&c, k); }
    else memcpy(k, key, keylen);
    for (int i = 0; i < 64; i++) { ipad[i] = k[i] ^ 0x36; opad[i] = k[i] ^ 0x5c; }
    sha1_init(&c); sha1_update(&c, ipad, 64); sha1_update(&c, msg, n); sha1_final(&c, inner);
    sha1_init(&c); sha1_update(&c, opad, 64); sha1_update(&c, inner, 20); sha1_final(&c, out);
}

static void pbkdf2(const char *pin, const uint8_t *salt, uint8_t *key)
{
    for (uint32_t block = 1, done = 0; done < KEY_LEN; block++) {
        uint8_t msg[SALT_LEN + 4], u[20], t[20];
        memcpy(msg, salt, SALT_LEN);
        for (int i = 0; i < 4; i++) msg[SALT_LEN + i] = (uint8_t)(block >> (24 - 8 * i));
        hmac_sha1((const uint8_t *)pin, strlen(pin), msg, sizeof msg, u);
        memcpy(t, u, 20);
        for (int r = 1; r < ROUNDS; r++) {
            hmac_sha1((const uint8_t *)pin, strlen(pin), u, 20, u);
            for (int i = 0; i < 20; i++) t[i] ^= u[i];
        }
        for (int i = 0; i < 20 && done < KEY_LEN; i++) key[done++] = t[i];
    }
}

/* Writes the preamble that an encoded PIN starts with; returns its length, 0 when it doesn't fit. */
int GetPrirozaCryptPreamble(char *preamble, int cc)
{
    if (!preamble || cc <= (int)strlen(PREAMBLE)) return 0;
    strcpy(preamble, PREAMBLE);
    return (int)strlen(PREAMBLE);
}

/* Encodes the PIN; returns the length written, 0 when the buffer is too small or no salt is had. */
int PrirozaEncrypt(const char *source, char *destination, int cc)
{
    uint8_t salt[SALT_LEN], key[KEY_LEN];
    size_t need = strlen(PREAMBLE) + 2 * (SALT_LEN + KEY_LEN);
    FILE *rnd = fopen("/dev/urandom", "rb");
    if (!source || !destination || cc <= (int)need || !rnd) { if (rnd) fclose(rnd); return 0; }
    size_t got = fread(salt, 1, SALT_LEN, rnd);
    fclose(rnd);
    if (got != SALT_LEN) return 0;
    pbkdf2(source, salt, key);
    char *p = destination + sprintf(destination, "%s", PREAMBLE);
    for (int i = 0; i < SALT_LEN; i++) p += sprintf(p, "%02X", salt[i]);
    for (int i = 0; i < KEY_LEN; i++) p += sprintf(p, "%02X", key[i]);
    return (int)need;
}
