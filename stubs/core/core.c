// Stand-in for the native game core (libdq5core.so, copied as libdq5core_n.so): plays a frame script, logs what C# sends.
/*
Script (DevInit's path), one line each; '#' comments and blank lines are ignored:
  frame            starts the next frame (one per GameUpdate; other lines before the first are ignored)
  flag N           output[0] (Global.Flag) = N; without it output[0] stays as C# wrote it
  i N N ...        ints appended from output[1] on; the core ends them with -1
  f X X ...        floats appended from floats[0] on
  s K text         string slot K -> core-owned copy of text (valid until slot K is set again)
  m N N ...        shorts appended to the menu 'in' packet: in[0] = count, in[1..] = the shorts
  p K I v v ...    particle array K (0 pos, 1 id, 2 speed, 3 uv, 4 color) from element I on:
                   pos/speed 3 floats, uv 2 floats, id 1 int, color 4 ints 0-255 per element
  c x y z r g b a  collision mesh vertex (anywhere, not per frame); each 3 make a triangle
Ints are decimal or 0x hex. Past the last frame: output[1] = -1, in[0] = 0 ("end" is logged once).
Log galPath + "core.log" (truncated by DevInit), one line per call:
  DevInit path=P gal=G mode=N res=N lib=libdq5core.so ok=1
  GameInit / ResetNativePacket / MenuPortResetNativePacket / ParticleSystemInit / ParticleSystemResetNativePacket
  MenuPortInit out=N in=N pict=N
  GameUpdate press=N toggle=N, then "input: N N ..." (input ints before -1) and, for a non-empty
    menu 'out' packet [n, s1..sn], "menu: s1 .. sn" (the core then sets out[0] = 0)
  FieldSet w=N h=N zoom=0|1   DebugGetValue id=N ret=N   DebugCollSetMesh n=N   DebugSetMapName name=S
  DebugSetValue id=N v1=N v2=N   UnityRenderEvent id=N   FileReadAllBytes path=P size=N (-1 missing)
  FreeFileMemory   IsLoadNativeCode
*/
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { float x, y, z; } Vector3;
typedef struct { float x, y; } Vector2;
typedef struct { unsigned char r, g, b, a; } Color32;

static FILE *l_log;
static char *l_script, *l_end, *l_pos;	// script lines, NUL-separated; l_pos is the next unread line
static int l_ended;
static int *l_in, *l_out;
static float *l_flt;
static char **l_str, *l_strs[32];
static short *l_mout, *l_min;
static void *l_part[5];
static Vector3 *l_cv;
static Color32 *l_cc;
static int l_cn;

static void lg(const char *f, ...)
{
	va_list a;
	if (!l_log) return;
	va_start(a, f);
	vfprintf(l_log, f, a);
	va_end(a);
	fputc('\n', l_log);
	fflush(l_log);
}

static char *readall(const char *path, long *n)
{
	FILE *f = fopen(path, "rb");
	char *b;
	*n = -1;
	if (!f) return NULL;
	fseek(f, 0, SEEK_END);
	*n = ftell(f);
	rewind(f);
	b = malloc(*n + 1);
	*n = fread(b, 1, *n, f);
	b[*n] = 0;
	fclose(f);
	return b;
}

static char *next(char *s) { return s + strlen(s) + 1; }

// Skips blanks; true if the line's first word is k (then p is past it).
static int kw(char **p, const char *k)
{
	size_t n = strlen(k);
	*p += strspn(*p, " \t");
	if (strncmp(*p, k, n) || ((*p)[n] && (*p)[n] != ' ' && (*p)[n] != '\t')) return 0;
	*p += n;
	return 1;
}

static int geti(char **p, int *v)
{
	char *e;
	*p += strspn(*p, " \t");
	*v = (int)strtoll(*p, &e, (*p)[0] == '0' && ((*p)[1] | 32) == 'x' ? 16 : 10);
	if (e == *p) return 0;
	*p = e;
	return 1;
}

static int getf(char **p, float *v)
{
	char *e;
	*v = strtof(*p, &e);
	if (e == *p) return 0;
	*p = e;
	return 1;
}

static int load(const char *path)
{
	long n;
	char *s;
	free(l_script);
	free(l_cv);
	free(l_cc);
	l_cv = NULL;
	l_cc = NULL;
	l_cn = l_ended = 0;
	l_pos = l_script = readall(path, &n);
	l_end = l_script + (n > 0 ? n : 0);
	if (!l_script) return 0;
	for (s = l_script; s < l_end; s++)
		if (*s == '\n' || *s == '\r') *s = 0;
	for (s = l_script; s < l_end; s = next(s)) {
		char *p = s;
		float f[7];
		int k;
		if (!kw(&p, "c")) continue;
		for (k = 0; k < 7; k++) getf(&p, &f[k]);
		l_cv = realloc(l_cv, (l_cn + 1) * sizeof *l_cv);
		l_cc = realloc(l_cc, (l_cn + 1) * sizeof *l_cc);
		l_cv[l_cn] = (Vector3){ f[0], f[1], f[2] };
		l_cc[l_cn++] = (Color32){ f[3], f[4], f[5], f[6] };
	}
	return 1;
}

int DevInit(const char *path, const char *galPath, int fileMode, int resNum)
{
	char buf[4096];
	const char *lib;
	Dl_info d;
	int ok;
	if (l_log) fclose(l_log);
	snprintf(buf, sizeof buf, "%score.log", galPath);
	l_log = fopen(buf, "w");
	dladdr((void *)lg, &d);
	lib = strrchr(d.dli_fname, '/');
	ok = load(path);
	lg("DevInit path=%s gal=%s mode=%d res=%d lib=%s ok=%d", path, galPath, fileMode, resNum, lib ? lib + 1 : d.dli_fname, ok);
	return ok;
}

static void packets(int *in, int *out, float *flt, char **str)
{
	l_in = in;
	l_out = out;
	l_flt = flt;
	l_str = str;
}

void GameInit(int *in, int *out, float *flt, char **str) { packets(in, out, flt, str); lg("GameInit"); }
void ResetNativePacket(int *in, int *out, float *flt, char **str) { packets(in, out, flt, str); lg("ResetNativePacket"); }

void MenuPortInit(short num_out, short *out, short num_in, short *in, short num_pict)
{
	l_mout = out;
	l_min = in;
	lg("MenuPortInit out=%d in=%d pict=%d", num_out, num_in, num_pict);
}

void MenuPortResetNativePacket(short *out, short *in)
{
	l_mout = out;
	l_min = in;
	lg("MenuPortResetNativePacket");
}

static void particles(Vector3 *pos, int *id, Vector3 *speed, Vector2 *uv, Color32 *color)
{
	l_part[0] = pos;
	l_part[1] = id;
	l_part[2] = speed;
	l_part[3] = uv;
	l_part[4] = color;
}

void ParticleSystemInit(Vector3 *pos, int *id, Vector3 *speed, Vector2 *uv, Color32 *color)
{
	particles(pos, id, speed, uv, color);
	lg("ParticleSystemInit");
}

void ParticleSystemResetNativePacket(Vector3 *pos, int *id, Vector3 *speed, Vector2 *uv, Color32 *color)
{
	particles(pos, id, speed, uv, color);
	lg("ParticleSystemResetNativePacket");
}

static void line(char *p, int *ni, int *nf, int *nm)
{
	static const int per[5] = { 3, 1, 3, 2, 4 };
	int v, k, j;
	float f;
	if (kw(&p, "flag")) {
		if (geti(&p, &v)) l_out[0] = v;
	} else if (kw(&p, "i")) {
		while (geti(&p, &v)) l_out[(*ni)++] = v;
	} else if (kw(&p, "f")) {
		while (getf(&p, &f)) l_flt[(*nf)++] = f;
	} else if (kw(&p, "s")) {
		if (!geti(&p, &k)) return;
		free(l_strs[k]);
		l_str[k] = l_strs[k] = strdup(p + strspn(p, " \t"));
	} else if (kw(&p, "m")) {
		while (l_min && geti(&p, &v)) l_min[1 + (*nm)++] = v;
	} else if (kw(&p, "p")) {
		if (!geti(&p, &k) || !geti(&p, &j) || !l_part[k]) return;
		for (j *= per[k]; k == 1 || k == 4 ? geti(&p, &v) : getf(&p, &f); j++) {
			if (k == 1) ((int *)l_part[1])[j] = v;
			else if (k == 4) ((unsigned char *)l_part[4])[j] = v;
			else ((float *)l_part[k])[j] = f;
		}
	}
}

static int isframe(char *s) { return kw(&s, "frame"); }

void GameUpdate(int press, int toggle)
{
	int i, ni = 1, nf = 0, nm = 0;
	char *s = l_pos;
	lg("GameUpdate press=%d toggle=%d", press, toggle);
	if (l_log) {
		fputs("input:", l_log);
		for (i = 0; l_in && l_in[i] != -1; i++) fprintf(l_log, " %d", l_in[i]);
		fputc('\n', l_log);
		if (l_mout && l_mout[0] > 0) {
			fputs("menu:", l_log);
			for (i = 1; i <= l_mout[0]; i++) fprintf(l_log, " %d", l_mout[i]);
			fputc('\n', l_log);
		}
		fflush(l_log);
	}
	if (l_mout) l_mout[0] = 0;
	while (s < l_end && !isframe(s)) s = next(s);
	if (s < l_end) {
		for (s = next(s); s < l_end && !isframe(s); s = next(s)) line(s, &ni, &nf, &nm);
	} else if (l_script && !l_ended) {
		l_ended = 1;
		lg("end");
	}
	l_pos = s;
	if (l_out) l_out[ni] = -1;
	if (l_min) l_min[0] = nm;
}

void FieldSet(int w, int h, int *tiles, Vector2 *uv)
{
	int x, y, t;
	lg("FieldSet w=%d h=%d zoom=%d", w & 0xFFFFFFF, h, w >> 28 & 1);
	w &= 0xFFFFFFF;
	// Field's mesh: 25 x 40 quads, corners top-left, top-right, bottom-right, bottom-left;
	// tile t is cell (t % 16, t / 16) of a 16 x 16 atlas, row 0 at the top; no tile gives an empty quad.
	for (y = 0; y < 40; y++)
		for (x = 0; x < 25; x++) {
			Vector2 *q = uv + (y * 25 + x) * 4;
			float u0, u1, v0, v1;
			t = x < w && y < h ? tiles[y * w + x] : -1;
			u0 = t < 0 ? 0 : t % 16 / 16.f;
			u1 = t < 0 ? 0 : u0 + 1 / 16.f;
			v0 = t < 0 ? 0 : 1 - t / 16 / 16.f;
			v1 = t < 0 ? 0 : v0 - 1 / 16.f;
			q[0] = (Vector2){ u0, v0 };
			q[1] = (Vector2){ u1, v0 };
			q[2] = (Vector2){ u1, v1 };
			q[3] = (Vector2){ u0, v1 };
		}
}

void *FileReadAllBytes(const char *path)
{
	long n;
	char *b = readall(path, &n);
	lg("FileReadAllBytes path=%s size=%ld", path, n);
	return b;
}

void FreeFileMemory(void *p) { free(p); lg("FreeFileMemory"); }

int DebugGetValue(int id, int *out)
{
	int r = id == 0 ? l_cn : 0;
	lg("DebugGetValue id=%d ret=%d", id, r);
	return r;
}

void DebugCollSetMesh(Vector3 *v, Color32 *c, int *idx)
{
	int i;
	for (i = 0; i < l_cn; i++) {
		v[i] = l_cv[i];
		c[i] = l_cc[i];
		idx[i] = i;
	}
	lg("DebugCollSetMesh n=%d", l_cn);
}

void DebugSetMapName(const char *name) { lg("DebugSetMapName name=%s", name); }
void DebugSetValue(int id, int v1, int v2) { lg("DebugSetValue id=%d v1=%d v2=%d", id, v1, v2); }
void UnityRenderEvent(int id) { lg("UnityRenderEvent id=%d", id); }
int IsLoadNativeCode(void) { lg("IsLoadNativeCode"); return 1; }
