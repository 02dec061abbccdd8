/* Stand-in for the native Gpp engine (GPS post-processing), which is no part of
 * this project and can't be had here. It holds only the functions GppProxy calls:
 * engine objects that remember their type, the file checks, GpsTime and DGPSAntInfo.
 * The processing runs process nothing: they answer 0 for a live object of their kind.
 * Gpp.targets builds it with gcc into libGpp.so beside the program that loads it. */
#include <ctype.h>
#include <stdbool.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int week; double seconds; } GpsTime;

/* GppProxy's DGPSAntInfo (src/NativeTypes.cs) has this struct's size. */
typedef struct {
    char model[64];
    double radius, offsetSHMP;
    double zen1, zen2, dzen;
    double dazi;
} DGPSAntInfo;

typedef struct {
    int type;
    DGPSAntInfo antInfo[2]; /* base, rover */
    int pcvType[2];
} GppObject;

/* GppProxy.MGPP_OBJECT_TYPE: 0-4 files, 6-10 processes; 5 names nothing. */
enum { DIF_PROC = 7, PRE_PROC = 9, FORMAT_CONVERTOR = 10 };

void *GppCreateObject(int type)
{
    GppObject *obj;
    if (type < 0 || type == 5 || type > FORMAT_CONVERTOR)
        return NULL;
    obj = calloc(1, sizeof *obj);
    if (obj != NULL)
        obj->type = type;
    return obj;
}

void GppDeleteObject(int type, void *obj)
{
    (void)type;
    free(obj);
}

static unsigned run(void *obj, int type)
{
    return obj != NULL && ((GppObject *)obj)->type == type ? 0u : 1u;
}

unsigned DGPSPreProcThreadProc(void *preProc) { return run(preProc, PRE_PROC); }
unsigned DGPSProcessThreadProc(void *process) { return run(process, DIF_PROC); }
unsigned FormatConverterThreadProc(void *converter) { return run(converter, FORMAT_CONVERTOR); }
int InitBfiles(void *preProc) { return (int)run(preProc, PRE_PROC); }

void SetAntInfo(void *process, int rcvr, const DGPSAntInfo *antInfo, int pcvType)
{
    GppObject *obj = process;
    if (run(process, DIF_PROC) != 0 || rcvr < 0 || rcvr > 1)
        return;
    obj->antInfo[rcvr] = *antInfo;
    obj->pcvType[rcvr] = pcvType;
}

static const char *baseName(const char *path)
{
    const char *name = path;
    for (; *path != '\0'; path++)
        if (*path == '/' || *path == '\\')
            name = path + 1;
    return name;
}

/* 0 when the file is of the kind, 1 when it is not, -1 when it can't be read:
 * by the Ashtech name's first letter, or (letter 0) by SiRF's first bytes A0 A2. */
static int checkFile(const char *path, int letter)
{
    unsigned char head[2];
    size_t n;
    FILE *f = fopen(path, "rb");
    if (f == NULL)
        return -1;
    n = fread(head, 1, sizeof head, f);
    fclose(f);
    if (letter != 0)
        return toupper((unsigned char)*baseName(path)) == letter ? 0 : 1;
    return n == 2 && head[0] == 0xA0 && head[1] == 0xA2 ? 0 : 1;
}

int CheckBfile(const char *path) { return checkFile(path, 'B'); }
int CheckQuarkfile(const char *path) { return checkFile(path, 'Q'); }
int CheckPromarkfile(const char *path) { return checkFile(path, 'R'); }
int CheckSirffile(const char *path) { return checkFile(path, 0); }

/* RINEX observation file by its name's extension alone: two digits then o or O. */
int CheckObsFileExt(const char *path)
{
    const char *ext = strrchr(baseName(path), '.');
    return ext != NULL && strlen(ext) == 4 && isdigit((unsigned char)ext[1])
        && isdigit((unsigned char)ext[2]) && (ext[3] == 'o' || ext[3] == 'O') ? 0 : 1;
}

GpsTime *ConstructGpsTimeWnTow(GpsTime *t, int week, double seconds)
{
    t->week = week;
    t->seconds = seconds;
    return t;
}

GpsTime *ConstructGpsTime(GpsTime *t) { return ConstructGpsTimeWnTow(t, -1, 0.0); }
void SetGpsTime(GpsTime *t, int week, double seconds) { ConstructGpsTimeWnTow(t, week, seconds); }
int GetGpsTimeWn(const GpsTime *t) { return t->week; }
double GetGpsTimeTow(const GpsTime *t) { return t->seconds; }
bool IsGpsTime(const GpsTime *t) { return t->week >= 0 && t->seconds >= 0.0 && t->seconds < 604800.0; }

void del_antInfo(DGPSAntInfo *a) { memset(a, 0, sizeof *a); }

DGPSAntInfo *ConstructAntInfo(DGPSAntInfo *a)
{
    del_antInfo(a);
    return a;
}

void DestroyAntInfo(DGPSAntInfo *a) { (void)a; }
void copy_antInfo(DGPSAntInfo *a, const DGPSAntInfo *from) { *a = *from; }

void SetAntModel(DGPSAntInfo *a, const char *model)
{
    strncpy(a->model, model, sizeof a->model - 1);
    a->model[sizeof a->model - 1] = '\0';
}

const char *GetAntModel(const DGPSAntInfo *a) { return a->model; }

void SetRadiusOffset(DGPSAntInfo *a, double radius, double offset)
{
    a->radius = radius;
    a->offsetSHMP = offset;
}

double GetRadius_4DGPS(const DGPSAntInfo *a) { return a->radius; }
double GetOffsetSHMP_4DGPS(const DGPSAntInfo *a) { return a->offsetSHMP; }

void SetZenithGrid(DGPSAntInfo *a, double zen1, double zen2, double dzen)
{
    a->zen1 = zen1;
    a->zen2 = zen2;
    a->dzen = dzen;
}

void SetAzimuthGrid(DGPSAntInfo *a, double dazi) { a->dazi = dazi; }
bool IsAzimuthDependent(const DGPSAntInfo *a) { return a->dazi > 0.0; }
