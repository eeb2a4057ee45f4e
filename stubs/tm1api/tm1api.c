/* Stand-in for the TM1 API library (tm1api.dll) and the TM1 server behind it: the calls the
   editor and its host make, over a server model read from the text file named by TM1API_DATA.
   Records, one a line: server NAME | client NAME PASSWORD admin|user | cube NAME DIM... |
   dimension NAME ELEMENT... | attribute DIMENSION NAME numeric|string|alias | noread CLIENT CUBE.
   Run-time files (<cube>.rux, notifications.log) are written beside the data file.
   Strings cross as UTF-16; a returned string stays owned by its value until its pool dies. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

typedef uint16_t wch;

enum { V_ERROR = 1, V_INDEX, V_OBJECT, V_STRING, V_BOOL };
enum { O_SERVER = 1, O_CUBE, O_DIM, O_ELEMENT, O_ATTRIBUTE, O_RULE };
enum { P_NAME = 1, P_CUBES, P_DIMS, P_CUBEDIMS, P_ELEMENTS, P_ATTRIBUTES, P_ATTRTYPE, P_ERRLINE, P_ERRSTRING };
enum { A_ALIAS = 1, A_NUMERIC, A_STRING };
enum { E_NAME = 1, E_NOREAD, E_NOADMIN, E_SERVER, E_CLIENT, E_PASSWORD, E_ARG, E_RULE };

typedef struct { char *name; int type; } Attr;
typedef struct { char *name; int nel, nat; char **el; Attr *at; } Dim;
typedef struct { char *name; int ndim; int *dim; } Cube;
typedef struct { char *name, *pass; int admin; } Client;
typedef struct { int type, pool, n, kind, ix, sub, conn; wch *s; } Val;
typedef struct { int user, n; int *v; } Pool;
typedef struct { int user, client, server; } Conn;
typedef struct { int cube, conn, n, errline; char **line, *err; } Rule;

static char *server, *dir;
static Dim *dims; static int ndims;
static Cube *cubes; static int ncubes;
static Client *clients; static int nclients;
static char **noread; static int nnoread;
static Val *vals; static int nvals;
static Pool *pools; static int npools;
static Conn *conns; static int nconns;
static Rule *rules; static int nrules;
static int nusers, loaded;

/* appends a slot to array a of n items (capacity doubles at powers of two) */
#define GROW(a, n) ((n) & ((n) - 1) ? 0 : (a = realloc(a, sizeof(*a) * ((n) ? 2 * (n) : 1))), &a[(n)++])

static wch *to16(const char *s)
{
	wch *w = malloc(sizeof(wch) * (strlen(s) + 1)), *p = w;
	const unsigned char *u = (const unsigned char *)s;
	while (*u) {
		unsigned c = *u++;
		if (c >= 0xF0) { c = (c & 7) << 18; c |= (*u++ & 63) << 12; c |= (*u++ & 63) << 6; c |= *u++ & 63; }
		else if (c >= 0xE0) { c = (c & 15) << 12; c |= (*u++ & 63) << 6; c |= *u++ & 63; }
		else if (c >= 0xC0) { c = (c & 31) << 6; c |= *u++ & 63; }
		if (c >= 0x10000) { c -= 0x10000; *p++ = 0xD800 + (c >> 10); c = 0xDC00 + (c & 1023); }
		*p++ = c;
	}
	*p = 0;
	return w;
}

static char *to8(const wch *w)
{
	size_t n = 0;
	while (w[n]) n++;
	char *s = malloc(n * 3 + 1), *p = s;
	for (; *w; w++) {
		unsigned c = *w;
		if (c >= 0xD800 && c < 0xDC00 && w[1]) { c = 0x10000 + ((c - 0xD800) << 10) + (w[1] - 0xDC00); w++; }
		if (c < 0x80) *p++ = c;
		else if (c < 0x800) { *p++ = 0xC0 | c >> 6; *p++ = 0x80 | (c & 63); }
		else if (c < 0x10000) { *p++ = 0xE0 | c >> 12; *p++ = 0x80 | (c >> 6 & 63); *p++ = 0x80 | (c & 63); }
		else { *p++ = 0xF0 | c >> 18; *p++ = 0x80 | (c >> 12 & 63); *p++ = 0x80 | (c >> 6 & 63); *p++ = 0x80 | (c & 63); }
	}
	*p = 0;
	return s;
}

static int dimIndex(const char *name)
{
	for (int i = 0; i < ndims; i++)
		if (!strcasecmp(dims[i].name, name)) return i;
	return -1;
}

static int clientIndex(const char *name)
{
	for (int i = 0; i < nclients; i++)
		if (!strcasecmp(clients[i].name, name)) return i;
	return -1;
}

static void load(void)
{
	loaded = 1;
	const char *path = getenv("TM1API_DATA");
	FILE *f = path ? fopen(path, "r") : NULL;
	if (!f) return;
	dir = strdup(path);
	char *slash = strrchr(dir, '/');
	if (slash) slash[1] = 0; else dir[0] = 0;
	char line[4096], *w[256];
	while (fgets(line, sizeof line, f)) {
		int n = 0;
		for (char *t = strtok(line, " \t\r\n"); t && n < 256; t = strtok(NULL, " \t\r\n")) w[n++] = strdup(t);
		if (n == 2 && !strcmp(w[0], "server")) server = w[1];
		else if (n == 4 && !strcmp(w[0], "client")) {
			Client *c = GROW(clients, nclients);
			c->name = w[1]; c->pass = w[2]; c->admin = !strcmp(w[3], "admin");
		}
		else if (n >= 2 && !strcmp(w[0], "dimension")) {
			Dim *d = GROW(dims, ndims);
			memset(d, 0, sizeof *d);
			d->name = w[1]; d->nel = n - 2; d->el = malloc(sizeof(char *) * n);
			memcpy(d->el, w + 2, sizeof(char *) * (n - 2));
		}
		else if (n >= 2 && !strcmp(w[0], "cube")) {
			Cube *c = GROW(cubes, ncubes);
			c->name = w[1]; c->ndim = n - 2; c->dim = malloc(sizeof(int) * n);
			for (int i = 2; i < n; i++) c->dim[i - 2] = dimIndex(w[i]);
		}
		else if (n == 4 && !strcmp(w[0], "attribute")) {
			Dim *d = &dims[dimIndex(w[1])];
			Attr *a = GROW(d->at, d->nat);
			a->name = w[2];
			a->type = !strcmp(w[3], "alias") ? A_ALIAS : !strcmp(w[3], "numeric") ? A_NUMERIC : A_STRING;
		}
		else if (n == 3 && !strcmp(w[0], "noread")) {
			*GROW(noread, nnoread) = w[1];
			*GROW(noread, nnoread) = w[2];
		}
	}
	fclose(f);
}

/* values and pools */

static int mkval(int pool, int type)
{
	Val *v = GROW(vals, nvals);
	memset(v, 0, sizeof *v);
	v->type = type; v->pool = pool;
	if (pool > 0 && pool <= npools) *GROW(pools[pool - 1].v, pools[pool - 1].n) = nvals;
	return nvals;
}

static Val *val(int h) { return h > 0 && h <= nvals ? &vals[h - 1] : NULL; }

static int mkindex(int pool, int n) { int h = mkval(pool, V_INDEX); vals[h - 1].n = n; return h; }
static int mkbool(int pool, int b) { int h = mkval(pool, V_BOOL); vals[h - 1].n = b; return h; }
static int mkstring(int pool, const char *s) { int h = mkval(pool, V_STRING); vals[h - 1].s = to16(s); return h; }
static int mkerror(int pool, int code, const char *msg)
{
	int h = mkval(pool, V_ERROR);
	vals[h - 1].n = code; vals[h - 1].s = to16(msg);
	return h;
}
static int mkobject(int pool, int kind, int ix, int sub, int conn)
{
	int h = mkval(pool, V_OBJECT);
	Val *v = &vals[h - 1];
	v->kind = kind; v->ix = ix; v->sub = sub; v->conn = conn;
	return h;
}

static char *str8(int h) { Val *v = val(h); return v && v->type == V_STRING ? to8(v->s) : NULL; }

int TM1ValTypeError(void) { return V_ERROR; }
int TM1ValTypeIndex(void) { return V_INDEX; }
int TM1ValTypeObject(void) { return V_OBJECT; }
int TM1ValTypeString(void) { return V_STRING; }

int TM1ValPoolCreate(int hUser)
{
	if (hUser <= 0 || hUser > nusers) return 0;
	Pool *p = GROW(pools, npools);
	p->user = hUser; p->n = 0; p->v = NULL;
	return npools;
}

void TM1ValPoolDestroy(int hPool)
{
	if (hPool <= 0 || hPool > npools) return;
	Pool *p = &pools[hPool - 1];
	for (int i = 0; i < p->n; i++) {
		Val *v = &vals[p->v[i] - 1];
		free(v->s);
		v->s = NULL; v->type = 0;
	}
	free(p->v);
	p->v = NULL; p->n = 0;
}

int TM1ValPoolGet(int hPool, int index)
{
	if (hPool <= 0 || hPool > npools || index < 0 || index >= pools[hPool - 1].n) return 0;
	return pools[hPool - 1].v[index];
}

int TM1ValType(int hUser, int value) { Val *v = val(value); return v && v->type ? v->type : V_ERROR; }
int TM1ValIndex(int hPool, int index) { return mkindex(hPool, index); }
int TM1ValIndexGet(int hUser, int value) { Val *v = val(value); return v && (v->type == V_INDEX || v->type == V_ERROR) ? v->n : 0; }
int TM1ValBoolGet(int hUser, int value) { Val *v = val(value); return v && v->type == V_BOOL ? v->n : 0; }

int TM1ValStringW(int hPool, const wch *text, int maxSize)
{
	int h = mkval(hPool, V_STRING);
	size_t n = 0;
	while (text[n]) n++;
	vals[h - 1].s = malloc(sizeof(wch) * (n + 1));
	memcpy(vals[h - 1].s, text, sizeof(wch) * (n + 1));
	return h;
}

const wch *TM1ValStringGetW(int hUser, int value) { Val *v = val(value); return v && v->type == V_STRING ? v->s : NULL; }
const wch *TM1ValErrorStringW(int hUser, int value) { Val *v = val(value); return v && v->type == V_ERROR ? v->s : NULL; }

/* session */

int TM1SystemOpen(void)
{
	if (!loaded) load();
	return ++nusers;
}

static char *adminHost;

void TM1SystemAdminHostSet(int hUser, const wch *host)
{
	free(adminHost);
	adminHost = to8(host);
}

int TM1SystemServerConnect(int hPool, int hServerName, int hClient, int hPassword)
{
	char *name = str8(hServerName), *client = str8(hClient), *pass = str8(hPassword);
	int r, c = client ? clientIndex(client) : -1;
	if (hPool <= 0 || hPool > npools || !name || !client || !pass) r = mkerror(hPool, E_ARG, "server name, client and password must be strings");
	else if (!adminHost || !*adminHost || !server || strcasecmp(name, server)) r = mkerror(hPool, E_SERVER, "no such server on the admin host");
	else if (c < 0) r = mkerror(hPool, E_CLIENT, "no such client on the server");
	else if (strcmp(pass, clients[c].pass)) r = mkerror(hPool, E_PASSWORD, "wrong password");
	else {
		int user = pools[hPool - 1].user, i;
		for (i = 0; i < nconns && conns[i].user != user; i++);
		if (i == nconns) {
			Conn *k = GROW(conns, nconns);
			k->user = user; k->server = mkobject(0, O_SERVER, 0, 0, i + 1);
		}
		conns[i].client = c;
		r = mkobject(hPool, O_SERVER, 0, 0, i + 1);
	}
	free(name); free(client); free(pass);
	return r;
}

int TM1SystemServerHandleW(int hUser, const wch *name)
{
	char *s = to8(name);
	int h = 0;
	for (int i = 0; i < nconns; i++)
		if (conns[i].user == hUser && server && !strcasecmp(s, server)) h = conns[i].server;
	free(s);
	return h;
}

void TM1SystemClose(int hUser)
{
	for (int i = 0; i < nconns; i++)
		if (conns[i].user == hUser) conns[i].user = 0;
}

/* objects */

int TM1ObjectName(void) { return P_NAME; }
int TM1ServerCubes(void) { return P_CUBES; }
int TM1ServerDimensions(void) { return P_DIMS; }
int TM1CubeDimensions(void) { return P_CUBEDIMS; }
int TM1DimensionElements(void) { return P_ELEMENTS; }
int TM1ObjectAttributes(void) { return P_ATTRIBUTES; }
int TM1AttributeType(void) { return P_ATTRTYPE; }
int TM1TypeAttributeAlias(void) { return A_ALIAS; }
int TM1TypeAttributeNumeric(void) { return A_NUMERIC; }
int TM1TypeAttributeString(void) { return A_STRING; }
int TM1ErrorObjectSecurityNoReadRights(void) { return E_NOREAD; }
int TM1ErrorObjectSecurityNoAdminRights(void) { return E_NOADMIN; }
int TM1TypeRuleCalculation(void) { return 1; }
int TM1RuleErrorLine(void) { return P_ERRLINE; }
int TM1RuleErrorString(void) { return P_ERRSTRING; }

/* The list a property of an object names: its length, its kind of member, and the member's
   object (dimension index for a cube's dimensions, the owner in sub otherwise). */
static int list(Val *o, int prop, int *kind, int *owner)
{
	if (!o || o->type != V_OBJECT) return -1;
	*owner = o->ix;
	if (o->kind == O_SERVER && prop == P_CUBES) { *kind = O_CUBE; return ncubes; }
	if (o->kind == O_SERVER && prop == P_DIMS) { *kind = O_DIM; return ndims; }
	if (o->kind == O_CUBE && prop == P_CUBEDIMS) { *kind = O_DIM; return cubes[o->ix].ndim; }
	if (o->kind == O_DIM && prop == P_ELEMENTS) { *kind = O_ELEMENT; return dims[o->ix].nel; }
	if (o->kind == O_DIM && prop == P_ATTRIBUTES) { *kind = O_ATTRIBUTE; return dims[o->ix].nat; }
	return -1;
}

static int member(int hPool, Val *o, int kind, int owner, int i)
{
	if (o->kind == O_CUBE) return mkobject(hPool, O_DIM, cubes[owner].dim[i], 0, o->conn);
	if (kind == O_ELEMENT || kind == O_ATTRIBUTE) return mkobject(hPool, kind, owner, i, o->conn);
	return mkobject(hPool, kind, i, 0, o->conn);
}

static const char *name(Val *o)
{
	switch (o->kind) {
	case O_SERVER: return server;
	case O_CUBE: return cubes[o->ix].name;
	case O_DIM: return dims[o->ix].name;
	case O_ELEMENT: return dims[o->ix].el[o->sub];
	case O_ATTRIBUTE: return dims[o->ix].at[o->sub].name;
	default: return cubes[rules[o->ix].cube].name;
	}
}

int TM1ObjectListCountGet(int hPool, int hObject, int property)
{
	int kind, owner, n = list(val(hObject), property, &kind, &owner);
	return n < 0 ? mkerror(hPool, E_ARG, "the object has no such list") : mkindex(hPool, n);
}

int TM1ObjectListHandleByIndexGet(int hPool, int hObject, int property, int hIndex)
{
	Val *o = val(hObject);
	int kind, owner, n = list(o, property, &kind, &owner), i = TM1ValIndexGet(0, hIndex);
	if (n < 0 || i < 1 || i > n) return mkerror(hPool, E_ARG, "no such list or index");
	return member(hPool, o, kind, owner, i - 1);
}

int TM1ObjectListHandleByNameGet(int hPool, int hObject, int property, int hName)
{
	Val *o = val(hObject);
	int kind, owner, n = list(o, property, &kind, &owner), i;
	char *s = str8(hName), *nm;
	if (n < 0 || !s) { free(s); return mkerror(hPool, E_ARG, "no such list or name"); }
	for (i = 0; i < n; i++) {
		nm = kind == O_CUBE ? cubes[i].name : o->kind == O_CUBE ? dims[cubes[owner].dim[i]].name
			: kind == O_DIM ? dims[i].name : kind == O_ELEMENT ? dims[owner].el[i] : dims[owner].at[i].name;
		if (!strcasecmp(nm, s)) break;
	}
	free(s);
	if (i == n) return mkerror(hPool, E_NAME, "no object of that name");
	if (kind == O_CUBE)
		for (int k = 0; k < nnoread; k += 2)
			if (!strcasecmp(noread[k], clients[conns[o->conn - 1].client].name) && !strcasecmp(noread[k + 1], cubes[i].name))
				return mkerror(hPool, E_NOREAD, "the client may not read this cube");
	return member(hPool, o, kind, owner, i);
}

int TM1ObjectPropertyGet(int hPool, int hObject, int property)
{
	Val *o = val(hObject);
	if (!o || o->type != V_OBJECT) return mkerror(hPool, E_ARG, "not an object");
	if (property == P_NAME) return mkstring(hPool, name(o));
	if (property == P_ATTRTYPE && o->kind == O_ATTRIBUTE) return mkindex(hPool, dims[o->ix].at[o->sub].type);
	if (o->kind == O_RULE && rules[o->ix].err) {
		if (property == P_ERRLINE) return mkindex(hPool, rules[o->ix].errline);
		if (property == P_ERRSTRING) return mkstring(hPool, rules[o->ix].err);
	}
	return mkerror(hPool, E_ARG, "the object has no such property");
}

/* rules */

int TM1RuleCreateEmpty(int hPool, int hCube, int ruleType)
{
	Val *c = val(hCube);
	if (!c || c->type != V_OBJECT || c->kind != O_CUBE || ruleType != 1) return mkerror(hPool, E_ARG, "not a cube");
	Rule *r = GROW(rules, nrules);
	memset(r, 0, sizeof *r);
	r->cube = c->ix; r->conn = c->conn;
	return mkobject(hPool, O_RULE, nrules - 1, 0, c->conn);
}

static Rule *rule(int h) { Val *v = val(h); return v && v->type == V_OBJECT && v->kind == O_RULE ? &rules[v->ix] : NULL; }

int TM1RuleLineInsert(int hPool, int hRule, int hIndex, int hLine)
{
	Rule *r = rule(hRule);
	int i = TM1ValIndexGet(0, hIndex);
	char *s = str8(hLine);
	if (!r || !s || i < 1 || i > r->n + 1) { free(s); return mkerror(hPool, E_ARG, "no such rule or line position"); }
	GROW(r->line, r->n);
	memmove(r->line + i, r->line + i - 1, sizeof(char *) * (r->n - i));
	r->line[i - 1] = s;
	return mkbool(hPool, 1);
}

static int fail(Rule *r, int line, const char *msg)
{
	r->errline = line;
	r->err = strdup(msg);
	return 0;
}

static const char *skipws(const char *s) { while (isspace((unsigned char)*s)) s++; return s; }

/* One statement, without its ';'. */
static int statement(Rule *r, const char *s, int line, int *feeders)
{
	s = skipws(s);
	size_t n = strlen(s);
	while (n && isspace((unsigned char)s[n - 1])) n--;
	if ((n == 9 && !strncasecmp(s, "SKIPCHECK", 9)) || (n == 11 && !strncasecmp(s, "FEEDSTRINGS", 11)))
		return *feeders ? fail(r, line, "SKIPCHECK and FEEDSTRINGS must come before FEEDERS") : 1;
	if (n == 7 && !strncasecmp(s, "FEEDERS", 7)) {
		if (*feeders) return fail(r, line, "FEEDERS appears twice");
		return *feeders = 1;
	}
	if (!n) return fail(r, line, "empty statement: ';' without a statement");
	if (*s != '[') return fail(r, line, "a statement must start with an area in [ ]");
	int depth = 0;
	char q = 0;
	for (; *s; s++) {
		if (q) { if (*s == q) q = 0; }
		else if (*s == '\'' || *s == '"') q = *s;
		else if (*s == '[') depth++;
		else if (*s == ']' && !--depth) break;
	}
	s = skipws(*s ? s + 1 : s);
	if (!*feeders) {
		if (!strncmp(s, "=>", 2)) return fail(r, line, "a feeder (=>) must come after FEEDERS;");
		if (*s != '=') return fail(r, line, "missing '=' after the area");
		s = skipws(s + 1);
		if (*s && strchr("NCSncs", *s) && skipws(s + 1)[0] == ':') s = skipws(skipws(s + 1) + 1);
		if (!*s) return fail(r, line, "missing expression after '='");
	}
	else {
		if (strncmp(s, "=>", 2)) return fail(r, line, "after FEEDERS; a statement must be a feeder: area => area");
		s = skipws(s + 2);
		if (!*s) return fail(r, line, "missing target area after '=>'");
	}
	return 1;
}

static int check(Rule *r)
{
	free(r->err);
	r->err = NULL;
	size_t cap = 1;
	for (int i = 0; i < r->n; i++) cap += strlen(r->line[i]) + 1;
	char *st = malloc(cap), stack[256], q = 0;
	int len = 0, start = 0, sp = 0, feeders = 0, ok = 1;
	for (int i = 0; ok && i < r->n; i++) {
		const char *p = r->line[i];
		int first = 1;
		for (; *p && ok; p++) {
			char c = *p;
			if (q) {
				if (c == q) q = 0;
				st[len++] = c;
				continue;
			}
			if (c == '#') break;
			if (isspace((unsigned char)c)) { if (len) st[len++] = c; continue; }
			if (first && len && !sp) {
				/* a line starting a new statement while the last one is not ended */
				int j = len;
				while (isspace((unsigned char)st[j - 1])) j--;
				char last = st[j - 1];
				if ((c == '[' && !strchr("+-*/\\=<>&|%,(^~:", last))
					|| !strncasecmp(p, "FEEDERS", 7) || !strncasecmp(p, "SKIPCHECK", 9) || !strncasecmp(p, "FEEDSTRINGS", 11))
					ok = fail(r, start, "missing ';' at the end of the statement");
			}
			first = 0;
			if (!ok) break;
			if (!len) start = i + 1;
			if (c == '\'' || c == '"') q = c;
			else if (c == '[' || c == '(') {
				if (sp == sizeof stack) ok = fail(r, start, "brackets nested too deep");
				else stack[sp++] = c;
			}
			else if (c == ']' || c == ')') {
				if (!sp || stack[sp - 1] != (c == ']' ? '[' : '('))
					ok = fail(r, start, c == ']' ? "unexpected ']'" : "unexpected ')'");
				else sp--;
			}
			else if (c == ';') {
				if (sp) { ok = fail(r, start, stack[sp - 1] == '[' ? "missing ']'" : "missing ')'"); break; }
				st[len] = 0;
				ok = statement(r, st, start, &feeders);
				len = 0;
				continue;
			}
			st[len++] = c;
		}
		if (ok && q) ok = fail(r, start, "missing closing quote");
		if (len) st[len++] = ' ';
	}
	if (ok && len) ok = fail(r, start, sp ? (stack[sp - 1] == '[' ? "missing ']'" : "missing ')'") : "missing ';' at the end of the statement");
	free(st);
	return ok;
}

int TM1RuleCheck(int hPool, int hRule)
{
	Rule *r = rule(hRule);
	return r ? mkbool(hPool, check(r)) : mkerror(hPool, E_ARG, "not a rule");
}

int TM1RuleAttach(int hPool, int hRule)
{
	Rule *r = rule(hRule);
	if (!r) return mkerror(hPool, E_ARG, "not a rule");
	if (!clients[conns[r->conn - 1].client].admin) return mkerror(hPool, E_NOADMIN, "the client has no admin rights");
	if (!check(r)) return mkerror(hPool, E_RULE, r->err);
	char *path = malloc(strlen(dir) + strlen(cubes[r->cube].name) + 5);
	sprintf(path, "%s%s.rux", dir, cubes[r->cube].name);
	FILE *f = fopen(path, "w");
	free(path);
	if (!f) return mkerror(hPool, E_ARG, "cannot write the rule file");
	for (int i = 0; i < r->n; i++) fprintf(f, "%s\n", r->line[i]);
	fclose(f);
	return mkbool(hPool, 1);
}

/* host notifications */

static void notify(const char *what, const wch *cube, const wch *srv)
{
	char *c = to8(cube), *s = to8(srv), *path = malloc(strlen(dir ? dir : "") + 18);
	sprintf(path, "%snotifications.log", dir ? dir : "");
	FILE *f = fopen(path, "a");
	if (f) { fprintf(f, "%s %s %s\n", what, c, s); fclose(f); }
	free(c); free(s); free(path);
}

void UpdateOrionRuleChanged(const wch *cube, const wch *srv) { notify("UpdateOrionRuleChanged", cube, srv); }
void UpdateExcelRuleChanged(const wch *cube, const wch *srv) { notify("UpdateExcelRuleChanged", cube, srv); }
