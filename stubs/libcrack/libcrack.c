/* Stand-in for libcrack.dll, the native licence library that RegisterGenerator.RegisterCode calls through DllImport.
 * It is not that library and holds none of its algorithms: it can't be had, so this small replacement lets the
 * functions run. GenerateUUID and GenerateSerialNumberOfSoftware derive a stable identifier from their input (an
 * FNV-1a hash of it, in hex); DecryptRegisterCodeOfSoftware accepts no code and always returns 0, so every register
 * code is refused. Built by RegisterGenerator.csproj into libcrack.so, which Mono finds for "libcrack.dll". */
#include <stdio.h>
#include <string.h>

static char result[64];

/* FNV-1a over the NUL-terminated text, then over the extra value, from the given offset basis */
static unsigned long long fnv1a(const char *text, unsigned long long extra, unsigned long long hash)
{
    for (; *text; text++)
        hash = (hash ^ (unsigned char)*text) * 1099511628211ULL;
    for (int i = 0; i < 8; i++, extra >>= 8)
        hash = (hash ^ (extra & 0xFF)) * 1099511628211ULL;
    return hash;
}

/* the identifier of the machine's hardware id: 8-4-4-4-12 hex digits */
const char *GenerateUUID(const char *hardid, char *uuid)
{
    unsigned long long a = fnv1a(hardid, 0, 14695981039346656037ULL);
    unsigned long long b = fnv1a(hardid, 1, a);
    snprintf(result, sizeof result, "%08llX-%04llX-%04llX-%04llX-%012llX",
             a >> 32, (a >> 16) & 0xFFFF, a & 0xFFFF, b >> 48, b & 0xFFFFFFFFFFFFULL);
    strcpy(uuid, result);
    return result;
}

/* the serial number of a product (identification) and module for a machine identifier: five groups of 4 hex digits */
const char *GenerateSerialNumberOfSoftware(const char *uuid, int identification, int module, char *serialnumber)
{
    unsigned long long a = fnv1a(uuid, ((unsigned long long)(unsigned)identification << 32) | (unsigned)module,
                                 14695981039346656037ULL);
    unsigned long long b = fnv1a(uuid, 2, a);
    snprintf(result, sizeof result, "%04llX-%04llX-%04llX-%04llX-%04llX",
             a >> 48, (a >> 32) & 0xFFFF, (a >> 16) & 0xFFFF, a & 0xFFFF, b >> 48);
    strcpy(serialnumber, result);
    return result;
}

/* a licence server's answer: no register code is accepted */
int DecryptRegisterCodeOfSoftware(const char *serialnumber, const char *registcode, char *code, char *time,
                                  int *identification, int *module)
{
    return 0;
}
