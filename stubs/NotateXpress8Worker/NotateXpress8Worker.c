/*
 * Stand-in for the NotateXpress 8 annotation worker DorreVik.Common.NotateXpress8.8.0.26.0.ssm, the native library
 * behind 017's WorkerImports. Built by NotateXpress8Worker.proj with the machine's cc into out/ under exactly that
 * name (and embedded into DorreVik.WinForms.NotateXpress8.dll, whose WorkerLoader extracts and loads it).
 *
 * It keeps the annotation model the managed classes drive: instances, layers (attributes, password, toolbar state,
 * per-tool attributes), elements (tool, bounding rectangle, points, attributes, text, font), groups, selection, two
 * clipboards (elements, layers), default and per-tool attributes, menus; it calls back the registered procedures
 * (annotation added/moved/deleted/selected, layer added, current layer, item changed, groups, layer restored, the
 * layers collection). Annotations are saved to and loaded from a plain binary format of its own ("NXA8").
 * It has no window: it draws nothing, shows no toolbar or menu and sees no mouse.
 *
 * Strings are BSTRs as Mono marshals them: UTF-16 characters after a 4-byte byte length, allocated with malloc.
 * Fonts are the HFONTs of Font.ToHfont, which under Mono are libgdiplus fonts: the worker keeps a clone of each.
 */
#include <dlfcn.h>
#include <math.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef uint16_t wch;
typedef wch *BSTR;

enum
{
	OK = 0, ERR_INVALID_TOOL = 3005, ERR_INVALID_ANNOTATION = 3006, ERR_FILE_WRITE = 3008, ERR_FILE_OPEN = 3009,
	ERR_INVALID_LAYER = 3013, ERR_INVALID_ATTRIBUTE = 3015, ERR_NO_SELECTION = 3016, ERR_INVALID_PASSWORD = 3024,
	ERR_INVALID_POINT = 3025, ERR_ITEM_NOT_FOUND = 3026, ERR_OUT_OF_MEMORY = 3028, ERR_INVALID_MODE = 3034,
	ERR_CLIPBOARD = 3035, ERR_DUPLICATE_MENU_ID = 3038, ERR_INVALID_MENU_ID = 3039, ERR_INVALID_CURSOR_TYPE = 3041,
	ERR_INVALID_TIFF_ANN_TYPE = 3042, ERR_INVALID_GROUP = 3046, ERR_DUPLICATE_ITEM = 3047,
	ERR_INVALID_FONT_SCALING = 3050, ERR_INVALID_ERROR_LEVEL = 3051, ERR_NOT_CONNECTED = 3100
};

/* attribute codes (NotateTrait) with a meaning of their own here */
enum
{
	AT_NUM_POINTS = 12, AT_VISIBLE = 21, AT_SHOW_HANDLES = 24, AT_MOVEABLE = 25, AT_SELECTED = 29, AT_SIZEABLE = 33,
	AT_CREATE_TIME = 34, AT_TOOL_TYPE = 129, AT_INTERACT_MODE = 130, AT_FONT_SCALING = 135, AT_RECALIBRATE_XDPI = 140,
	AT_LAYER_NAME = 0x200, AT_LAYER_ACTIVE = 0x201, AT_RULER_UNITS = 0x841
};

/* run mode event types */
enum { EV_ADD = 1001, EV_MOVE = 1002, EV_DELETE = 1003, EV_SELECT = 1004, EV_GROUP_SELECTED = 2001, EV_LAYER_ADD = 2002 };

#define TOOL_FIRST 0x1000
#define TOOL_STAMP 0x1008
#define TOOL_LAST 0x100B
#define NTOOLS (TOOL_LAST - TOOL_FIRST + 1)

typedef int (*DesignRunProc)(int);
typedef void (*RunmodeProc)(int, int, int, int, int, int, int, int);
typedef void (*PasswordProc)(int, BSTR, BSTR *);
typedef void (*StampingProc)(int);
typedef void (*LayerProc)(int, int);
typedef void (*ItemChangedProc)(int, int, int, int);
typedef void (*GroupProc)(int, int, int);
typedef int (*LayersProc)(int);

/* ---------------------------------------------------------------- strings */

static int bstr_len(const wch *s)
{
	return s != NULL ? (int)(((const uint32_t *)s)[-1] / 2) : 0;
}

static BSTR bstr_new(const wch *s, int n)
{
	uint32_t *p = malloc(4 + (size_t)n * 2 + 2);
	BSTR b;
	if (p == NULL)
		return NULL;
	p[0] = (uint32_t)n * 2;
	b = (BSTR)(p + 1);
	if (n > 0 && s != NULL)
		memcpy(b, s, (size_t)n * 2);
	b[n] = 0;
	return b;
}

static void bstr_free(BSTR s)
{
	if (s != NULL)
		free((char *)s - 4);
}

static BSTR bstr_copy(const wch *s)
{
	return bstr_new(s, bstr_len(s));
}

static BSTR bstr_ascii(const char *a)
{
	wch buf[64];
	int n = 0;
	while (a[n] && n < 63)
	{
		buf[n] = (unsigned char)a[n];
		n++;
	}
	return bstr_new(buf, n);
}

static void bstr_set(BSTR *dst, const wch *src)
{
	bstr_free(*dst);
	*dst = bstr_copy(src);
}

static int bstr_eq(const wch *a, const wch *b)
{
	int n = bstr_len(a);
	return n == bstr_len(b) && (n == 0 || memcmp(a, b, (size_t)n * 2) == 0);
}

/* a file name for fopen: UTF-16 to UTF-8 */
static void bstr_utf8(const wch *s, char *out, size_t size)
{
	int i, n = bstr_len(s);
	size_t o = 0;
	for (i = 0; i < n && o + 4 < size; i++)
	{
		uint32_t c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n)
			c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
		if (c < 0x80)
			out[o++] = (char)c;
		else if (c < 0x800)
		{
			out[o++] = (char)(0xC0 | (c >> 6));
			out[o++] = (char)(0x80 | (c & 0x3F));
		}
		else if (c < 0x10000)
		{
			out[o++] = (char)(0xE0 | (c >> 12));
			out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
			out[o++] = (char)(0x80 | (c & 0x3F));
		}
		else
		{
			out[o++] = (char)(0xF0 | (c >> 18));
			out[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
			out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
			out[o++] = (char)(0x80 | (c & 0x3F));
		}
	}
	out[o] = 0;
}

/* ---------------------------------------------------------------- fonts (libgdiplus, as Mono's System.Drawing) */

static int (*gdip_clone_font)(void *, void **);
static int (*gdip_delete_font)(void *);

static void *font_copy(void *font)
{
	static int looked_up;
	void *copy = NULL;
	if (!looked_up)
	{
		void *lib = dlopen("libgdiplus.so.0", RTLD_NOW);
		looked_up = 1;
		if (lib != NULL)
		{
			gdip_clone_font = (int (*)(void *, void **))dlsym(lib, "GdipCloneFont");
			gdip_delete_font = (int (*)(void *))dlsym(lib, "GdipDeleteFont");
		}
	}
	if (font != NULL && gdip_clone_font != NULL && gdip_clone_font(font, &copy) != 0)
		copy = NULL;
	return copy;
}

static void font_set(void **dst, void *font)
{
	if (*dst != NULL && gdip_delete_font != NULL)
		gdip_delete_font(*dst);
	*dst = font_copy(font);
}

/* ---------------------------------------------------------------- key/value attribute lists */

typedef struct
{
	int a, b, c, i;
	BSTR s;
} KV;

typedef struct
{
	KV *v;
	int n, cap;
} KVs;

static KV *kv_find(KVs *l, int a, int b, int c, int create)
{
	int i;
	for (i = 0; i < l->n; i++)
		if (l->v[i].a == a && l->v[i].b == b && l->v[i].c == c)
			return &l->v[i];
	if (!create)
		return NULL;
	if (l->n == l->cap)
	{
		int cap = l->cap ? l->cap * 2 : 8;
		KV *v = realloc(l->v, (size_t)cap * sizeof(KV));
		if (v == NULL)
			return NULL;
		l->v = v;
		l->cap = cap;
	}
	memset(&l->v[l->n], 0, sizeof(KV));
	l->v[l->n].a = a;
	l->v[l->n].b = b;
	l->v[l->n].c = c;
	return &l->v[l->n++];
}

static int kv_int(KVs *l, int a, int b, int c, int def)
{
	KV *kv = kv_find(l, a, b, c, 0);
	return kv != NULL ? kv->i : def;
}

static int kv_set_int(KVs *l, int a, int b, int c, int value)
{
	KV *kv = kv_find(l, a, b, c, 1);
	if (kv == NULL)
		return ERR_OUT_OF_MEMORY;
	kv->i = value;
	return OK;
}

static int kv_set_str(KVs *l, int a, int b, int c, const wch *value)
{
	KV *kv = kv_find(l, a, b, c, 1);
	if (kv == NULL)
		return ERR_OUT_OF_MEMORY;
	bstr_set(&kv->s, value);
	return OK;
}

static const wch *kv_str(KVs *l, int a, int b, int c)
{
	KV *kv = kv_find(l, a, b, c, 0);
	return kv != NULL ? kv->s : NULL;
}

static void kv_clear(KVs *l)
{
	int i;
	for (i = 0; i < l->n; i++)
		bstr_free(l->v[i].s);
	free(l->v);
	memset(l, 0, sizeof(*l));
}

/* ---------------------------------------------------------------- the model */

typedef struct
{
	int x, y;
} PT;

typedef struct
{
	int id, tool, l, t, r, b, group;
	double created;
	PT *pts;
	int npts;
	KVs at; /* attributes by code */
	void *font;
} Elem;

typedef struct
{
	int id, userlong, yoked, selected;
	BSTR name, userstring;
	int *items, n;
} Grp;

typedef struct
{
	int id;
	KVs at; /* a 0: layer attributes by code; a tool, b 1: tool attributes; a tool, b 2: toolbar flags */
	BSTR password;
	int tb_visible, tb_enabled, tb_tool;
	Elem **el;
	int nel;
	Grp **gr;
	int ngr;
	int it_item, it_grp, it_gitem, it_gitem_group;
	void *font[NTOOLS];
} Layer;

typedef struct
{
	int type, tool, top, sub, u1, u2, checked, enabled, visible;
	BSTR text;
} Menu;

typedef struct
{
	int id;
	Layer **ly;
	int nly, current, it_layer;
	int next_layer, next_elem, next_group;
	Elem **loose; /* created, not appended to a layer yet */
	int nloose;
	DesignRunProc design_run;
	RunmodeProc runmode;
	PasswordProc password;
	StampingProc stamping;
	LayerProc current_layer, layer_restored;
	ItemChangedProc item_changed;
	GroupProc group_created, group_destroyed;
	LayersProc layers;
	int refuse, allow_paint, update, debug, error_level, client, map_w, map_h, tiff_type, preserve_wang;
	BSTR log_file;
	KVs defs;     /* a 0: default attributes; a 1: cursor types; a 2: menu enabled (b type, c tool) */
	KVs tooldefs; /* a tool: default tool attributes; b 1: tool tip */
	void *font_text, *font_stamp, *font_ruler;
	int tb_height, tb_width, tb_activated, tb_large;
	Menu *menus;
	int nmenus, it_menu;
	unsigned char *clip_el, *clip_ly;
	size_t clip_el_n, clip_ly_n;
} Nx;

#define MAX_NX 256
static Nx *nxs[MAX_NX];

static Nx *nx_get(int id)
{
	return id > 0 && id <= MAX_NX ? nxs[id - 1] : NULL;
}

static int valid_tool(int tool)
{
	return tool == 0 || (tool >= TOOL_FIRST && tool <= TOOL_LAST);
}

static Layer *ly_get(Nx *nx, int id)
{
	int i;
	for (i = 0; i < nx->nly; i++)
		if (nx->ly[i]->id == id)
			return nx->ly[i];
	return NULL;
}

static int ly_index(Nx *nx, Layer *ly)
{
	int i;
	for (i = 0; i < nx->nly; i++)
		if (nx->ly[i] == ly)
			return i;
	return -1;
}

static int el_index(Layer *ly, int id)
{
	int i;
	for (i = 0; i < ly->nel; i++)
		if (ly->el[i]->id == id)
			return i;
	return -1;
}

static Elem *el_get(Layer *ly, int id)
{
	int i = el_index(ly, id);
	return i >= 0 ? ly->el[i] : NULL;
}

static Elem *el_loose(Nx *nx, int id)
{
	int i;
	for (i = 0; i < nx->nloose; i++)
		if (nx->loose[i]->id == id)
			return nx->loose[i];
	return NULL;
}

static Grp *gr_get(Layer *ly, int id)
{
	int i;
	for (i = 0; i < ly->ngr; i++)
		if (ly->gr[i]->id == id)
			return ly->gr[i];
	return NULL;
}

static int grow(void **array, int n, size_t size)
{
	void *p = realloc(*array, (size_t)(n + 1) * size);
	if (p == NULL)
		return 0;
	*array = p;
	return 1;
}

static void el_free(Elem *e)
{
	if (e == NULL)
		return;
	font_set(&e->font, NULL);
	kv_clear(&e->at);
	free(e->pts);
	free(e);
}

static void gr_free(Grp *g)
{
	bstr_free(g->name);
	bstr_free(g->userstring);
	free(g->items);
	free(g);
}

static void ly_free(Layer *ly)
{
	int i;
	for (i = 0; i < ly->nel; i++)
		el_free(ly->el[i]);
	for (i = 0; i < ly->ngr; i++)
		gr_free(ly->gr[i]);
	for (i = 0; i < NTOOLS; i++)
		font_set(&ly->font[i], NULL);
	kv_clear(&ly->at);
	bstr_free(ly->password);
	free(ly->el);
	free(ly->gr);
	free(ly);
}

static Layer *ly_new(Nx *nx)
{
	Layer *ly = calloc(1, sizeof(Layer));
	char name[32];
	BSTR b;
	if (ly == NULL || !grow((void **)&nx->ly, nx->nly, sizeof(Layer *)))
	{
		free(ly);
		return NULL;
	}
	ly->id = ++nx->next_layer;
	ly->tb_enabled = 1;
	snprintf(name, sizeof(name), "Layer%d", ly->id);
	b = bstr_ascii(name);
	kv_set_str(&ly->at, 0, 0, AT_LAYER_NAME, b);
	bstr_free(b);
	nx->ly[nx->nly++] = ly;
	return ly;
}

static Elem *el_new(Nx *nx)
{
	Elem *e = calloc(1, sizeof(Elem));
	if (e != NULL)
		e->id = ++nx->next_elem;
	return e;
}

static int el_default(int code)
{
	return code == AT_VISIBLE || code == AT_SHOW_HANDLES || code == AT_MOVEABLE || code == AT_SIZEABLE;
}

/* the bounding rectangle of an element with points is the rectangle around them */
static void el_fit(Elem *e)
{
	int i;
	if (e->npts == 0)
		return;
	e->l = e->r = e->pts[0].x;
	e->t = e->b = e->pts[0].y;
	for (i = 1; i < e->npts; i++)
	{
		if (e->pts[i].x < e->l) e->l = e->pts[i].x;
		if (e->pts[i].x > e->r) e->r = e->pts[i].x;
		if (e->pts[i].y < e->t) e->t = e->pts[i].y;
		if (e->pts[i].y > e->b) e->b = e->pts[i].y;
	}
}

static int map_coord(int v, int from0, int from1, int to0, int to1)
{
	if (from1 == from0)
		return v + to0 - from0;
	return to0 + (int)lround((double)(v - from0) * (to1 - to0) / (from1 - from0));
}

/* moves and sizes an element to a new rectangle, its points with it */
static void el_place(Elem *e, int l, int t, int r, int b)
{
	int i;
	for (i = 0; i < e->npts; i++)
	{
		e->pts[i].x = map_coord(e->pts[i].x, e->l, e->r, l, r);
		e->pts[i].y = map_coord(e->pts[i].y, e->t, e->b, t, b);
	}
	e->l = l;
	e->t = t;
	e->r = r;
	e->b = b;
}

static int el_add_point(Elem *e, int x, int y)
{
	if (!grow((void **)&e->pts, e->npts, sizeof(PT)))
		return ERR_OUT_OF_MEMORY;
	e->pts[e->npts].x = x;
	e->pts[e->npts].y = y;
	e->npts++;
	el_fit(e);
	return OK;
}

static double ole_now(void)
{
	time_t now = time(NULL);
	struct tm tm;
	localtime_r(&now, &tm);
	/* days since 1899-12-30, local time */
	return (double)(timegm(&tm)) / 86400.0 + 25569.0;
}

/* ---------------------------------------------------------------- events */

static void ev_runmode(Nx *nx, int type, int layer, int seq)
{
	if (nx->runmode != NULL)
		nx->runmode(nx->id, type, layer, seq, 0, 0, 0, 0);
}

static void ev_changed(Nx *nx, int layer, int seq, int attribute)
{
	if (nx->item_changed != NULL)
		nx->item_changed(nx->id, layer, seq, attribute);
}

static void ev_current(Nx *nx)
{
	if (nx->current_layer != NULL)
		nx->current_layer(nx->id, nx->current);
}

static void ev_layers(Nx *nx)
{
	if (nx->layers != NULL)
		nx->layers(0);
}

/* removes an element from its layer (and its group), telling the client first */
static void el_delete(Nx *nx, Layer *ly, int index)
{
	Elem *e = ly->el[index];
	Grp *g;
	int i;
	ev_runmode(nx, EV_DELETE, ly->id, e->id);
	index = el_index(ly, e->id);
	if (index < 0)
		return;
	g = e->group ? gr_get(ly, e->group) : NULL;
	if (g != NULL)
		for (i = 0; i < g->n; i++)
			if (g->items[i] == e->id)
			{
				g->items[i] = g->items[--g->n];
				break;
			}
	memmove(&ly->el[index], &ly->el[index + 1], (size_t)(ly->nel - index - 1) * sizeof(Elem *));
	ly->nel--;
	el_free(e);
}

static void el_select(Nx *nx, Layer *ly, Elem *e, int selected)
{
	int was = kv_int(&e->at, 0, 0, AT_SELECTED, 0);
	kv_set_int(&e->at, 0, 0, AT_SELECTED, selected != 0);
	if (selected && !was)
		ev_runmode(nx, EV_SELECT, ly->id, e->id);
}

/* appends an element to a layer under a new sequence number */
static int el_append(Nx *nx, Layer *ly, Elem *e)
{
	if (!grow((void **)&ly->el, ly->nel, sizeof(Elem *)))
		return ERR_OUT_OF_MEMORY;
	ly->el[ly->nel++] = e;
	if (e->created == 0)
		e->created = ole_now();
	if (e->tool == TOOL_STAMP && nx->stamping != NULL)
		nx->stamping(nx->id);
	ev_runmode(nx, EV_ADD, ly->id, e->id);
	return OK;
}

/* ---------------------------------------------------------------- the saved format: "NXA8" */

typedef struct
{
	unsigned char *p;
	size_t n, cap, pos;
	int bad;
} Buf;

static void put(Buf *b, const void *data, size_t n)
{
	if (b->bad)
		return;
	if (b->n + n > b->cap)
	{
		size_t cap = b->cap ? b->cap * 2 : 1024;
		unsigned char *p;
		while (cap < b->n + n)
			cap *= 2;
		p = realloc(b->p, cap);
		if (p == NULL)
		{
			b->bad = 1;
			return;
		}
		b->p = p;
		b->cap = cap;
	}
	memcpy(b->p + b->n, data, n);
	b->n += n;
}

static void put_int(Buf *b, int v)
{
	unsigned char c[4] = { (unsigned char)v, (unsigned char)(v >> 8), (unsigned char)(v >> 16), (unsigned char)(v >> 24) };
	put(b, c, 4);
}

static void put_str(Buf *b, const wch *s)
{
	int i, n = s != NULL ? bstr_len(s) : -1;
	put_int(b, n);
	for (i = 0; i < n; i++)
	{
		unsigned char c[2] = { (unsigned char)s[i], (unsigned char)(s[i] >> 8) };
		put(b, c, 2);
	}
}

static void put_kvs(Buf *b, const KVs *l)
{
	int i;
	put_int(b, l->n);
	for (i = 0; i < l->n; i++)
	{
		put_int(b, l->v[i].a);
		put_int(b, l->v[i].b);
		put_int(b, l->v[i].c);
		put_int(b, l->v[i].i);
		put_str(b, l->v[i].s);
	}
}

static void put_elem(Buf *b, const Elem *e)
{
	int i;
	put_int(b, e->id);
	put_int(b, e->tool);
	put_int(b, e->l);
	put_int(b, e->t);
	put_int(b, e->r);
	put_int(b, e->b);
	put(b, &e->created, sizeof(double));
	put_int(b, e->npts);
	for (i = 0; i < e->npts; i++)
	{
		put_int(b, e->pts[i].x);
		put_int(b, e->pts[i].y);
	}
	put_kvs(b, &e->at);
}

static void put_layer(Buf *b, const Layer *ly, int selected_only)
{
	int i, j, n = 0;
	put_kvs(b, &ly->at);
	put_str(b, ly->password);
	put_int(b, ly->tb_visible);
	put_int(b, ly->tb_enabled);
	put_int(b, ly->tb_tool);
	for (i = 0; i < ly->nel; i++)
		n += !selected_only || kv_int(&ly->el[i]->at, 0, 0, AT_SELECTED, 0);
	put_int(b, n);
	for (i = 0; i < ly->nel; i++)
		if (!selected_only || kv_int(&ly->el[i]->at, 0, 0, AT_SELECTED, 0))
			put_elem(b, ly->el[i]);
	put_int(b, selected_only ? 0 : ly->ngr);
	for (i = 0; !selected_only && i < ly->ngr; i++)
	{
		Grp *g = ly->gr[i];
		put_int(b, g->userlong);
		put_int(b, g->yoked);
		put_str(b, g->name);
		put_str(b, g->userstring);
		put_int(b, g->n);
		for (j = 0; j < g->n; j++)
			put_int(b, g->items[j]);
	}
}

static void put_header(Buf *b, int type, int nlayers)
{
	put(b, "NXA8", 4);
	put_int(b, 1);
	put_int(b, type);
	put_int(b, nlayers);
}

static void get(Buf *b, void *data, size_t n)
{
	if (b->bad || b->pos + n > b->n)
	{
		b->bad = 1;
		memset(data, 0, n);
		return;
	}
	memcpy(data, b->p + b->pos, n);
	b->pos += n;
}

static int get_int(Buf *b)
{
	unsigned char c[4];
	get(b, c, 4);
	return (int)((uint32_t)c[0] | ((uint32_t)c[1] << 8) | ((uint32_t)c[2] << 16) | ((uint32_t)c[3] << 24));
}

/* a count that the rest of the data can hold */
static int get_count(Buf *b, size_t item_size)
{
	int n = get_int(b);
	if (n < 0 || (size_t)n > (b->n - b->pos) / item_size)
	{
		b->bad = 1;
		return 0;
	}
	return n;
}

static BSTR get_str(Buf *b)
{
	int i, n = get_int(b);
	BSTR s;
	if (n == -1 || b->bad)
		return NULL;
	if (n < -1 || (size_t)n > (b->n - b->pos) / 2 || (s = bstr_new(NULL, n)) == NULL)
	{
		b->bad = 1;
		return NULL;
	}
	for (i = 0; i < n; i++)
		s[i] = (wch)(b->p[b->pos + 2 * i] | (b->p[b->pos + 2 * i + 1] << 8));
	b->pos += (size_t)n * 2;
	return s;
}

static void get_kvs(Buf *b, KVs *l)
{
	int i, n = get_count(b, 20);
	for (i = 0; i < n && !b->bad; i++)
	{
		int a = get_int(b), bb = get_int(b), c = get_int(b);
		KV *kv = kv_find(l, a, bb, c, 1);
		if (kv == NULL)
		{
			b->bad = 1;
			return;
		}
		kv->i = get_int(b);
		bstr_free(kv->s);
		kv->s = get_str(b);
	}
}

/* reads an element under a new id; *old_id is the id it was saved under */
static Elem *get_elem(Nx *nx, Buf *b, int *old_id)
{
	Elem *e = el_new(nx);
	int i;
	if (e == NULL)
	{
		b->bad = 1;
		return NULL;
	}
	*old_id = get_int(b);
	e->tool = get_int(b);
	e->l = get_int(b);
	e->t = get_int(b);
	e->r = get_int(b);
	e->b = get_int(b);
	get(b, &e->created, sizeof(double));
	e->npts = get_count(b, 8);
	if (e->npts > 0 && (e->pts = malloc((size_t)e->npts * sizeof(PT))) == NULL)
		b->bad = 1;
	for (i = 0; i < e->npts && !b->bad; i++)
	{
		e->pts[i].x = get_int(b);
		e->pts[i].y = get_int(b);
	}
	if (!b->bad && (e->tool < TOOL_FIRST || e->tool > TOOL_LAST))
		b->bad = 1;
	get_kvs(b, &e->at);
	if (b->bad)
	{
		el_free(e);
		return NULL;
	}
	return e;
}

/* reads a layer (not yet in the instance): elements under new ids, groups with their members */
static Layer *get_layer(Nx *nx, Buf *b)
{
	Layer *ly = calloc(1, sizeof(Layer));
	int i, j, n, *old = NULL;
	if (ly == NULL)
	{
		b->bad = 1;
		return NULL;
	}
	get_kvs(b, &ly->at);
	ly->password = get_str(b);
	ly->tb_visible = get_int(b);
	ly->tb_enabled = get_int(b);
	ly->tb_tool = get_int(b);
	n = get_count(b, 40);
	if (n > 0 && ((ly->el = calloc((size_t)n, sizeof(Elem *))) == NULL || (old = calloc((size_t)n, sizeof(int))) == NULL))
		b->bad = 1;
	for (i = 0; i < n && !b->bad; i++)
		if ((ly->el[ly->nel] = get_elem(nx, b, &old[i])) != NULL)
			ly->nel++;
	n = get_count(b, 20);
	if (n > 0 && (ly->gr = calloc((size_t)n, sizeof(Grp *))) == NULL)
		b->bad = 1;
	for (i = 0; i < n && !b->bad; i++)
	{
		Grp *g = calloc(1, sizeof(Grp));
		int m;
		if (g == NULL)
		{
			b->bad = 1;
			break;
		}
		ly->gr[ly->ngr++] = g;
		g->id = ++nx->next_group;
		g->userlong = get_int(b);
		g->yoked = get_int(b);
		g->name = get_str(b);
		g->userstring = get_str(b);
		m = get_count(b, 4);
		if (m > 0 && (g->items = calloc((size_t)m, sizeof(int))) == NULL)
			b->bad = 1;
		for (j = 0; j < m && !b->bad; j++)
		{
			int k, saved = get_int(b);
			for (k = 0; k < ly->nel; k++)
				if (old[k] == saved && ly->el[k]->group == 0)
				{
					ly->el[k]->group = g->id;
					g->items[g->n++] = ly->el[k]->id;
				}
		}
	}
	free(old);
	if (b->bad)
	{
		ly_free(ly);
		return NULL;
	}
	return ly;
}

/* reads the header and the layers; 0 and no layers when the data is not a whole "NXA8" stream */
static int get_stream(Nx *nx, Buf *b, Layer ***out)
{
	char magic[4];
	int i, n;
	Layer **list;
	get(b, magic, 4);
	if (b->bad || memcmp(magic, "NXA8", 4) != 0 || get_int(b) != 1)
		return 0;
	get_int(b);
	n = get_count(b, 28);
	if (b->bad || (list = calloc((size_t)n + 1, sizeof(Layer *))) == NULL)
		return 0;
	for (i = 0; i < n && !b->bad; i++)
		list[i] = get_layer(nx, b);
	if (b->bad || b->pos != b->n)
	{
		for (i = 0; i < n; i++)
			if (list[i] != NULL)
				ly_free(list[i]);
		free(list);
		return 0;
	}
	*out = list;
	return n;
}

/* gives a read layer its place in the instance */
static int ly_adopt(Nx *nx, Layer *ly)
{
	if (!grow((void **)&nx->ly, nx->nly, sizeof(Layer *)))
		return 0;
	ly->id = ++nx->next_layer;
	nx->ly[nx->nly++] = ly;
	return 1;
}

/* ---------------------------------------------------------------- instances */

void WrkrCreateANotate(intptr_t *id)
{
	int i;
	*id = 0;
	for (i = 0; i < MAX_NX; i++)
		if (nxs[i] == NULL)
		{
			Nx *nx = calloc(1, sizeof(Nx));
			if (nx == NULL)
				return;
			nx->id = i + 1;
			nx->allow_paint = 1;
			nx->update = 1;
			nxs[i] = nx;
			*id = nx->id;
			return;
		}
}

int WrkrDestroyNotate(int id)
{
	Nx *nx = nx_get(id);
	int i;
	if (nx == NULL)
		return ERR_NOT_CONNECTED;
	for (i = 0; i < nx->nly; i++)
		ly_free(nx->ly[i]);
	for (i = 0; i < nx->nloose; i++)
		el_free(nx->loose[i]);
	for (i = 0; i < nx->nmenus; i++)
		bstr_free(nx->menus[i].text);
	font_set(&nx->font_text, NULL);
	font_set(&nx->font_stamp, NULL);
	font_set(&nx->font_ruler, NULL);
	kv_clear(&nx->defs);
	kv_clear(&nx->tooldefs);
	bstr_free(nx->log_file);
	free(nx->ly);
	free(nx->loose);
	free(nx->menus);
	free(nx->clip_el);
	free(nx->clip_ly);
	free(nx);
	nxs[id - 1] = NULL;
	return OK;
}

/* the worker may be unloaded once no instance is left */
int WorkerCanDestroy(void)
{
	int i;
	for (i = 0; i < MAX_NX; i++)
		if (nxs[i] != NULL)
			return 0;
	return 1;
}

#define NX_OR_FAIL Nx *nx = nx_get(id); if (nx == NULL) return ERR_NOT_CONNECTED
#define LY_OR_FAIL NX_OR_FAIL; Layer *ly = ly_get(nx, layer); if (ly == NULL) return ERR_INVALID_LAYER
#define EL_OR_FAIL LY_OR_FAIL; Elem *e = el_get(ly, elem); if (e == NULL) return ERR_ITEM_NOT_FOUND
#define GR_OR_FAIL LY_OR_FAIL; Grp *g = gr_get(ly, group); if (g == NULL) return ERR_INVALID_GROUP

int WrkrSetupContextPtr(int id) { NX_OR_FAIL; return OK; }
int WrkrDesignRun(int id, DesignRunProc proc, int user) { NX_OR_FAIL; nx->design_run = proc; return OK; }
int WrkrSetClientWindow(int id, int hwnd) { NX_OR_FAIL; nx->client = hwnd; return OK; }
int WrkrSetClientWindowRuntime(int id, int hwnd) { NX_OR_FAIL; nx->client = hwnd; return OK; }
int WrkrSetLayersCollectionProc(int id, LayersProc proc, int user) { NX_OR_FAIL; nx->layers = proc; return OK; }
int WrkrSetRunmodeEvent(int id, int ev, RunmodeProc proc, int user) { NX_OR_FAIL; nx->runmode = proc; return OK; }
int WrkrSetGetLayerPasswordEvent(int id, int ev, PasswordProc proc, int user) { NX_OR_FAIL; nx->password = proc; return OK; }
int WrkrSetStampingEvent(int id, int ev, StampingProc proc, int user) { NX_OR_FAIL; nx->stamping = proc; return OK; }
int WrkrSetCurrentLayerChangeEvent(int id, int ev, LayerProc proc, int user) { NX_OR_FAIL; nx->current_layer = proc; return OK; }
int WrkrSetItemChangedEvent(int id, int ev, ItemChangedProc proc, int user) { NX_OR_FAIL; nx->item_changed = proc; return OK; }
int WrkrSetUserGroupCreatedEvent(int id, int ev, GroupProc proc, int user) { NX_OR_FAIL; nx->group_created = proc; return OK; }
int WrkrSetUserGroupDestroyedEvent(int id, int ev, GroupProc proc, int user) { NX_OR_FAIL; nx->group_destroyed = proc; return OK; }
int WrkrSetLayerRestoredEvent(int id, int ev, LayerProc proc, int user) { NX_OR_FAIL; nx->layer_restored = proc; return OK; }
/* there is no drawing, menu, toolbar or mouse here to raise these */
int WrkrSetUserDrawEvent(int id, int ev, void *proc, int user) { NX_OR_FAIL; return OK; }
int WrkrSetMenuEvent(int id, int ev, void *proc, int user) { NX_OR_FAIL; return OK; }
int WrkrSetToolbarEvent(int id, int ev, void *proc, int user) { NX_OR_FAIL; return OK; }
int WrkrSetAnnotationEvent(int id, int ev, void *proc, int user) { NX_OR_FAIL; return OK; }

#define FLAG(get, set, field) \
	int get(int id, int *value) { NX_OR_FAIL; *value = nx->field; return OK; } \
	int set(int id, int value) { NX_OR_FAIL; nx->field = value != 0; return OK; }
FLAG(WrkrGetIsRefuseEvents, WrkrSetIsRefuseEvents, refuse)
FLAG(WrkrGetAllowPaint, WrkrSetAllowPaint, allow_paint)
FLAG(WrkrGetUpdate, WrkrSetUpdate, update)
FLAG(WrkrGetDebug, WrkrSetDebug, debug)
FLAG(WrkrGetToolbarActivated, WrkrSetToolbarActivated, tb_activated)
FLAG(WrkrGetLargeIcons, WrkrSetLargeIcons, tb_large)

int WrkrGetDebugLogFile(int id, BSTR *value) { NX_OR_FAIL; *value = bstr_copy(nx->log_file); return OK; }
int WrkrSetDebugLogFile(int id, const wch *value) { NX_OR_FAIL; bstr_set(&nx->log_file, value); return OK; }
int WrkrGetErrorLevel(int id, int *value) { NX_OR_FAIL; *value = nx->error_level; return OK; }

int WrkrSetErrorLevel(int id, int value)
{
	NX_OR_FAIL;
	if (value < 0 || value > 2)
		return ERR_INVALID_ERROR_LEVEL;
	nx->error_level = value;
	return OK;
}

int WrkrGetDefaultAttribute(int id, int code, int *value) { NX_OR_FAIL; *value = kv_int(&nx->defs, 0, 0, code, 0); return OK; }

int WrkrSetDefaultAttribute(int id, int code, int value)
{
	NX_OR_FAIL;
	if (code == AT_INTERACT_MODE && (value < 0 || value > 1))
		return ERR_INVALID_MODE;
	if (code == AT_FONT_SCALING && (value < 0 || value > 1))
		return ERR_INVALID_FONT_SCALING;
	return kv_set_int(&nx->defs, 0, 0, code, value);
}

/* unit abbreviations of the ruler (0x821 inches .. 0x82E twips) until they are set */
static const char *abbreviation(int code)
{
	static const char *names[] = { "in", "ft", "yd", "mi", "um", "mm", "cm", "dm", "m", "dam", "km", "", "px", "tw" };
	return code >= 0x821 && code <= 0x82E ? names[code - 0x821] : "";
}

int WrkrGetDefaultAttributeString(int id, int code, BSTR *value)
{
	const wch *s;
	NX_OR_FAIL;
	s = kv_str(&nx->defs, 0, 0, code);
	bstr_free(*value);
	*value = s != NULL ? bstr_copy(s) : bstr_ascii(abbreviation(code));
	return OK;
}

int WrkrSetDefaultAttributeString(int id, int code, const wch *value) { NX_OR_FAIL; return kv_set_str(&nx->defs, 0, 0, code, value); }
int WrkrSetImageMappingDimensions(int id, int w, int h) { NX_OR_FAIL; nx->map_w = w; nx->map_h = h; return OK; }
int WrkrGetImageMappingDimensions(int id, int *w, int *h) { NX_OR_FAIL; *w = nx->map_w; *h = nx->map_h; return OK; }

int WrkrSetUseCursorType(int id, int type, int use)
{
	NX_OR_FAIL;
	if (type < 0 || type > 2)
		return ERR_INVALID_CURSOR_TYPE;
	return kv_set_int(&nx->defs, 1, 0, type, use != 0);
}

int WrkrGetUseCursorType(int id, int type, int *use)
{
	NX_OR_FAIL;
	if (type < 0 || type > 2)
		return ERR_INVALID_CURSOR_TYPE;
	*use = kv_int(&nx->defs, 1, 0, type, 1);
	return OK;
}

int WrkrForceAllUpdate(int id) { NX_OR_FAIL; return OK; }

/* ---------------------------------------------------------------- layers */

/* the new layer becomes current without an event: the client raises CurrentLayerChange once it holds the layer */
int WrkrCreateLayer(int id, int *layer)
{
	Layer *ly;
	NX_OR_FAIL;
	*layer = 0;
	if ((ly = ly_new(nx)) == NULL)
		return ERR_OUT_OF_MEMORY;
	*layer = ly->id;
	ev_runmode(nx, EV_LAYER_ADD, ly->id, 0);
	nx->current = ly->id;
	return OK;
}

int WrkrDeleteLayer(int id, int layer)
{
	int i;
	LY_OR_FAIL;
	i = ly_index(nx, ly);
	memmove(&nx->ly[i], &nx->ly[i + 1], (size_t)(nx->nly - i - 1) * sizeof(Layer *));
	nx->nly--;
	ly_free(ly);
	if (nx->current == layer)
	{
		nx->current = nx->nly > 0 ? nx->ly[0]->id : 0;
		ev_current(nx);
	}
	return OK;
}

int WrkrGetCurrentLayer(int id, int *layer) { NX_OR_FAIL; *layer = nx->current; return OK; }

/* selecting a layer with a password asks the client for it */
int WrkrSelectLayer(int id, int layer)
{
	LY_OR_FAIL;
	if (nx->current == layer)
		return OK;
	if (bstr_len(ly->password) > 0)
	{
		BSTR given = NULL;
		int same;
		if (nx->password != NULL)
			nx->password(nx->id, (BSTR)kv_str(&ly->at, 0, 0, AT_LAYER_NAME), &given);
		same = bstr_eq(given, ly->password);
		bstr_free(given);
		if (!same)
			return ERR_INVALID_PASSWORD;
	}
	nx->current = layer;
	ev_current(nx);
	return OK;
}

int WrkrGetFirstLayer(int id, int *layer)
{
	NX_OR_FAIL;
	nx->it_layer = 0;
	*layer = nx->nly > 0 ? nx->ly[nx->it_layer++]->id : 0;
	return OK;
}

int WrkrGetNextLayer(int id, int *layer)
{
	NX_OR_FAIL;
	*layer = nx->it_layer < nx->nly ? nx->ly[nx->it_layer++]->id : 0;
	return OK;
}

int WrkrGetPassword(int id, int layer, BSTR *value) { LY_OR_FAIL; *value = bstr_copy(ly->password); return OK; }
int WrkrSetPassword(int id, int layer, const wch *value) { LY_OR_FAIL; bstr_set(&ly->password, value); return OK; }

int WrkrGetLayerAttributeBool(int id, int layer, int code, int *value)
{
	LY_OR_FAIL;
	*value = kv_int(&ly->at, 0, 0, code, code == AT_VISIBLE || code == AT_LAYER_ACTIVE);
	return OK;
}

int WrkrSetLayerAttributeBool(int id, int layer, int code, int value) { LY_OR_FAIL; return kv_set_int(&ly->at, 0, 0, code, value != 0); }
int WrkrGetLayerAttributeString(int id, int layer, int code, BSTR *value) { LY_OR_FAIL; *value = bstr_copy(kv_str(&ly->at, 0, 0, code)); return OK; }
int WrkrSetLayerAttributeString(int id, int layer, int code, const wch *value) { LY_OR_FAIL; return kv_set_str(&ly->at, 0, 0, code, value); }

int WrkrCopyLayer(int id, int layer)
{
	Buf b = { 0 };
	LY_OR_FAIL;
	put_header(&b, nx->tiff_type, 1);
	put_layer(&b, ly, 0);
	if (b.bad)
	{
		free(b.p);
		return ERR_OUT_OF_MEMORY;
	}
	free(nx->clip_ly);
	nx->clip_ly = b.p;
	nx->clip_ly_n = b.n;
	return OK;
}

int WrkrIsLayerPasteAvailable(int id, int *value) { NX_OR_FAIL; *value = nx->clip_ly_n > 0; return OK; }

int WrkrPasteLayer(int id, int *layer)
{
	Buf b = { 0 };
	Layer **list = NULL;
	NX_OR_FAIL;
	*layer = 0;
	if (nx->clip_ly_n == 0)
		return ERR_CLIPBOARD;
	b.p = nx->clip_ly;
	b.n = nx->clip_ly_n;
	if (get_stream(nx, &b, &list) != 1)
		return ERR_CLIPBOARD;
	if (!ly_adopt(nx, list[0]))
	{
		ly_free(list[0]);
		free(list);
		return ERR_OUT_OF_MEMORY;
	}
	*layer = list[0]->id;
	free(list);
	ev_layers(nx);
	ev_runmode(nx, EV_LAYER_ADD, *layer, 0);
	nx->current = *layer;
	ev_current(nx);
	return OK;
}

int WrkrSetTIFFAnnotationType(int id, int type)
{
	NX_OR_FAIL;
	if (type < 0 || type > 2)
		return ERR_INVALID_TIFF_ANN_TYPE;
	nx->tiff_type = type;
	return OK;
}

int WrkrSetPreserveWangLayers(int id, int value) { NX_OR_FAIL; nx->preserve_wang = value != 0; return OK; }

int WrkrStoreAnnotation(int id, const wch *file)
{
	char path[4096];
	Buf b = { 0 };
	FILE *f;
	int i, rc = OK;
	NX_OR_FAIL;
	put_header(&b, nx->tiff_type, nx->nly);
	for (i = 0; i < nx->nly; i++)
		put_layer(&b, nx->ly[i], 0);
	if (b.bad)
	{
		free(b.p);
		return ERR_OUT_OF_MEMORY;
	}
	bstr_utf8(file, path, sizeof(path));
	if ((f = fopen(path, "wb")) == NULL)
		rc = ERR_FILE_OPEN;
	else
	{
		if (fwrite(b.p, 1, b.n, f) != b.n)
			rc = ERR_FILE_WRITE;
		if (fclose(f) != 0)
			rc = ERR_FILE_WRITE;
	}
	free(b.p);
	return rc;
}

/* the annotations of the file take the place of all layers */
int WrkrRetrieveAnnotation(int id, const wch *file)
{
	char path[4096];
	Buf b = { 0 };
	Layer **list = NULL;
	FILE *f;
	long size;
	int i, n;
	NX_OR_FAIL;
	bstr_utf8(file, path, sizeof(path));
	if ((f = fopen(path, "rb")) == NULL)
		return ERR_FILE_OPEN;
	if (fseek(f, 0, SEEK_END) != 0 || (size = ftell(f)) < 0 || fseek(f, 0, SEEK_SET) != 0
		|| (b.p = malloc((size_t)size + 1)) == NULL || fread(b.p, 1, (size_t)size, f) != (size_t)size)
	{
		fclose(f);
		free(b.p);
		return ERR_FILE_OPEN;
	}
	fclose(f);
	b.n = (size_t)size;
	n = get_stream(nx, &b, &list);
	free(b.p);
	if (list == NULL)
		return ERR_INVALID_ANNOTATION;
	for (i = 0; i < nx->nly; i++)
		ly_free(nx->ly[i]);
	nx->nly = 0;
	for (i = 0; i < n; i++)
		if (!ly_adopt(nx, list[i]))
			ly_free(list[i]);
	free(list);
	nx->current = nx->nly > 0 ? nx->ly[0]->id : 0;
	ev_layers(nx);
	for (i = 0; i < nx->nly && nx->layer_restored != NULL; i++)
		nx->layer_restored(nx->id, nx->ly[i]->id);
	ev_current(nx);
	return OK;
}

/* ---------------------------------------------------------------- elements */

int WrkrElementCreate(int id, int *elem)
{
	Elem *e;
	NX_OR_FAIL;
	*elem = 0;
	if ((e = el_new(nx)) == NULL || !grow((void **)&nx->loose, nx->nloose, sizeof(Elem *)))
	{
		free(e);
		return ERR_OUT_OF_MEMORY;
	}
	nx->loose[nx->nloose++] = e;
	*elem = e->id;
	return OK;
}

/* the sequence number of an appended element is its handle */
int WrkrElementLayerAppend(int id, int layer, int elem, int *seq)
{
	int i, rc;
	LY_OR_FAIL;
	*seq = 0;
	for (i = 0; i < nx->nloose; i++)
		if (nx->loose[i]->id == elem)
		{
			Elem *e = nx->loose[i];
			nx->loose[i] = nx->loose[--nx->nloose];
			if ((rc = el_append(nx, ly, e)) != OK)
			{
				el_free(e);
				return rc;
			}
			*seq = e->id;
			return OK;
		}
	return ERR_ITEM_NOT_FOUND;
}

int WrkrElementSetBoundingRect(int id, int elem, int l, int t, int r, int b)
{
	Elem *e;
	NX_OR_FAIL;
	if ((e = el_loose(nx, elem)) == NULL)
		return ERR_ITEM_NOT_FOUND;
	el_place(e, l, t, r, b);
	return OK;
}

int WrkrElementSetFont(int id, int elem, void *font)
{
	Elem *e;
	NX_OR_FAIL;
	if ((e = el_loose(nx, elem)) == NULL)
		return ERR_ITEM_NOT_FOUND;
	font_set(&e->font, font);
	return OK;
}

int WrkrElementAddPoint(int id, int elem, int x, int y)
{
	Elem *e;
	NX_OR_FAIL;
	if ((e = el_loose(nx, elem)) == NULL)
		return ERR_ITEM_NOT_FOUND;
	return el_add_point(e, x, y);
}

/* attributes of an element not yet appended */
static int loose_set(int id, int elem, int code, int value, const wch *text, int is_text)
{
	Elem *e;
	NX_OR_FAIL;
	if ((e = el_loose(nx, elem)) == NULL)
		return ERR_ITEM_NOT_FOUND;
	if (code == AT_TOOL_TYPE)
	{
		if (value < TOOL_FIRST || value > TOOL_LAST)
			return ERR_INVALID_TOOL;
		e->tool = value;
		return OK;
	}
	return is_text ? kv_set_str(&e->at, 0, 0, code, text) : kv_set_int(&e->at, 0, 0, code, value);
}

int WrkrPrgSetElementAttributeLong(int id, int elem, int code, int value) { return loose_set(id, elem, code, value, NULL, 0); }
int WrkrPrgSetElementAttributeBool(int id, int elem, int code, int value) { return loose_set(id, elem, code, value != 0, NULL, 0); }
int WrkrPrgSetElementAttributeString(int id, int elem, int code, const wch *value) { return loose_set(id, elem, code, 0, value, 1); }

int WrkrGetObjectAttributeLong(int id, int layer, int elem, int code, int *value)
{
	EL_OR_FAIL;
	if (code == AT_TOOL_TYPE)
		*value = e->tool;
	else if (code == AT_NUM_POINTS)
		*value = e->npts;
	else
		*value = kv_int(&e->at, 0, 0, code, el_default(code));
	return OK;
}

int WrkrGetObjectAttributeBool(int id, int layer, int elem, int code, int *value)
{
	EL_OR_FAIL;
	*value = kv_int(&e->at, 0, 0, code, el_default(code)) != 0;
	return OK;
}

int WrkrGetObjectAttributeString(int id, int layer, int elem, int code, BSTR *value)
{
	EL_OR_FAIL;
	*value = bstr_copy(kv_str(&e->at, 0, 0, code));
	return OK;
}

int WrkrGetObjectAttributeVariant(int id, int layer, int elem, int code, double *value)
{
	EL_OR_FAIL;
	if (code != AT_CREATE_TIME)
		return ERR_INVALID_ATTRIBUTE;
	*value = e->created;
	return OK;
}

int WrkrSetObjectAttributeLong(int id, int layer, int elem, int code, int value)
{
	int rc;
	EL_OR_FAIL;
	if (code == AT_TOOL_TYPE || code == AT_NUM_POINTS || code == AT_CREATE_TIME)
		return ERR_INVALID_ATTRIBUTE;
	if (code == AT_SELECTED)
		el_select(nx, ly, e, value);
	else if ((rc = kv_set_int(&e->at, 0, 0, code, value)) != OK)
		return rc;
	ev_changed(nx, layer, elem, code);
	return OK;
}

int WrkrSetObjectAttributeBool(int id, int layer, int elem, int code, int value)
{
	return WrkrSetObjectAttributeLong(id, layer, elem, code, value != 0);
}

int WrkrSetObjectAttributeString(int id, int layer, int elem, int code, const wch *value)
{
	int rc;
	EL_OR_FAIL;
	if ((rc = kv_set_str(&e->at, 0, 0, code, value)) != OK)
		return rc;
	ev_changed(nx, layer, elem, code);
	return OK;
}

int WrkrPrgGetItemRect(int id, int layer, int elem, int *l, int *t, int *r, int *b)
{
	EL_OR_FAIL;
	*l = e->l;
	*t = e->t;
	*r = e->r;
	*b = e->b;
	return OK;
}

int WrkrPrgSetItemRect(int id, int layer, int elem, int l, int t, int r, int b)
{
	EL_OR_FAIL;
	el_place(e, l, t, r, b);
	ev_runmode(nx, EV_MOVE, layer, elem);
	ev_changed(nx, layer, elem, 7);
	return OK;
}

int WrkrPrgGetItemFont(int id, int layer, int elem, void **font) { EL_OR_FAIL; *font = e->font; return OK; }
int WrkrPrgSetItemFont(int id, int layer, int elem, void *font) { EL_OR_FAIL; font_set(&e->font, font); ev_changed(nx, layer, elem, 11); return OK; }

int WrkrPrgGetItemPoint(int id, int layer, int elem, int which, int *x, int *y)
{
	EL_OR_FAIL;
	if (which < 0 || which >= e->npts)
		return ERR_INVALID_POINT;
	*x = e->pts[which].x;
	*y = e->pts[which].y;
	return OK;
}

/* setting the point after the last one adds it */
int WrkrPrgSetItemPoint(int id, int layer, int elem, int which, int x, int y)
{
	EL_OR_FAIL;
	if (which < 0 || which > e->npts)
		return ERR_INVALID_POINT;
	if (which == e->npts)
		return el_add_point(e, x, y);
	e->pts[which].x = x;
	e->pts[which].y = y;
	el_fit(e);
	ev_changed(nx, layer, elem, 0x400);
	return OK;
}

/* the length from the first to the last point (or corner to corner) in the ruler's measurement unit */
int WrkrPrgGetRulerLength(int id, int layer, int elem, float *value)
{
	double dx, dy, px, dpi, inches;
	int unit;
	EL_OR_FAIL;
	if (e->npts >= 2)
	{
		dx = e->pts[e->npts - 1].x - e->pts[0].x;
		dy = e->pts[e->npts - 1].y - e->pts[0].y;
	}
	else
	{
		dx = e->r - e->l;
		dy = e->b - e->t;
	}
	px = sqrt(dx * dx + dy * dy);
	dpi = kv_int(&nx->defs, 0, 0, AT_RECALIBRATE_XDPI, 0);
	if (dpi <= 0)
		dpi = 96;
	inches = px / dpi;
	unit = kv_int(&e->at, 0, 0, AT_RULER_UNITS, 2061);
	switch (unit)
	{
	case 2049: *value = (float)inches; break;
	case 2050: *value = (float)(inches / 12); break;
	case 2051: *value = (float)(inches / 36); break;
	case 2052: *value = (float)(inches / 63360); break;
	case 2053: *value = (float)(inches * 25400); break;
	case 2054: *value = (float)(inches * 25.4); break;
	case 2055: *value = (float)(inches * 2.54); break;
	case 2056: *value = (float)(inches * 0.254); break;
	case 2057: *value = (float)(inches * 0.0254); break;
	case 2058: *value = (float)(inches * 0.00254); break;
	case 2059: *value = (float)(inches * 0.0000254); break;
	case 2062: *value = (float)(inches * 1440); break;
	default: *value = (float)px; break;
	}
	return OK;
}

int WrkrPrgDeleteItem(int id, int layer, int elem)
{
	int i;
	LY_OR_FAIL;
	if ((i = el_index(ly, elem)) < 0)
		return ERR_ITEM_NOT_FOUND;
	el_delete(nx, ly, i);
	return OK;
}

int WrkrPrgGetFirstItem(int id, int layer, int *elem)
{
	LY_OR_FAIL;
	ly->it_item = 0;
	*elem = ly->nel > 0 ? ly->el[ly->it_item++]->id : 0;
	return OK;
}

int WrkrPrgGetNextItem(int id, int layer, int *elem)
{
	LY_OR_FAIL;
	*elem = ly->it_item < ly->nel ? ly->el[ly->it_item++]->id : 0;
	return OK;
}

int WrkrPrgGetItemGroupID(int id, int layer, int elem, int *group) { EL_OR_FAIL; *group = e->group; return OK; }

static int nudge(int id, int layer, int elem, int step)
{
	int i, j;
	Elem *tmp;
	LY_OR_FAIL;
	if ((i = el_index(ly, elem)) < 0)
		return ERR_ITEM_NOT_FOUND;
	j = i + step;
	if (j >= 0 && j < ly->nel)
	{
		tmp = ly->el[i];
		ly->el[i] = ly->el[j];
		ly->el[j] = tmp;
	}
	return OK;
}

/* the order of the elements is their drawing order: the last one is nearest to the viewer */
int WrkrNudgeUp(int id, int layer, int elem) { return nudge(id, layer, elem, 1); }
int WrkrNudgeDn(int id, int layer, int elem) { return nudge(id, layer, elem, -1); }

/* ---------------------------------------------------------------- selection and the element clipboard */

static int is_selected(Elem *e)
{
	return kv_int(&e->at, 0, 0, AT_SELECTED, 0);
}

static int has_selection(Layer *ly)
{
	int i;
	for (i = 0; i < ly->nel; i++)
		if (is_selected(ly->el[i]))
			return 1;
	return 0;
}

int WrkrPrgSelectAll(int id, int layer, int value)
{
	int i;
	LY_OR_FAIL;
	for (i = 0; i < ly->nel; i++)
		el_select(nx, ly, ly->el[i], value);
	return OK;
}

int WrkrDeleteElementSelected(int id, int layer)
{
	int i;
	LY_OR_FAIL;
	for (i = ly->nel - 1; i >= 0; i--)
		if (i < ly->nel && is_selected(ly->el[i]))
			el_delete(nx, ly, i);
	return OK;
}

int WrkrCopyElement(int id, int layer)
{
	Buf b = { 0 };
	LY_OR_FAIL;
	if (!has_selection(ly))
		return ERR_NO_SELECTION;
	put_header(&b, nx->tiff_type, 1);
	put_layer(&b, ly, 1);
	if (b.bad)
	{
		free(b.p);
		return ERR_OUT_OF_MEMORY;
	}
	free(nx->clip_el);
	nx->clip_el = b.p;
	nx->clip_el_n = b.n;
	return OK;
}

int WrkrCutElement(int id, int layer)
{
	int rc = WrkrCopyElement(id, layer);
	return rc != OK ? rc : WrkrDeleteElementSelected(id, layer);
}

int WrkrIsElementPasteAvailable(int id, int *value) { NX_OR_FAIL; *value = nx->clip_el_n > 0; return OK; }

/* the pasted elements are added to the layer and become its selection */
int WrkrPasteElement(int id, int layer)
{
	Buf b = { 0 };
	Layer **list = NULL;
	int i;
	LY_OR_FAIL;
	if (nx->clip_el_n == 0)
		return ERR_CLIPBOARD;
	b.p = nx->clip_el;
	b.n = nx->clip_el_n;
	if (get_stream(nx, &b, &list) != 1)
		return ERR_CLIPBOARD;
	for (i = 0; i < ly->nel; i++)
		kv_set_int(&ly->el[i]->at, 0, 0, AT_SELECTED, 0);
	for (i = 0; i < list[0]->nel; i++)
	{
		Elem *e = list[0]->el[i];
		list[0]->el[i] = NULL;
		e->created = 0;
		if (el_append(nx, ly, e) != OK)
			el_free(e);
	}
	list[0]->nel = 0;
	ly_free(list[0]);
	free(list);
	return OK;
}

static int restack(int id, int layer, int to_front)
{
	int i, n = 0;
	Elem **order;
	LY_OR_FAIL;
	if ((order = malloc((size_t)(ly->nel + 1) * sizeof(Elem *))) == NULL)
		return ERR_OUT_OF_MEMORY;
	for (i = 0; i < ly->nel; i++)
		if (is_selected(ly->el[i]) != to_front)
			order[n++] = ly->el[i];
	for (i = 0; i < ly->nel; i++)
		if (is_selected(ly->el[i]) == to_front)
			order[n++] = ly->el[i];
	memcpy(ly->el, order, (size_t)ly->nel * sizeof(Elem *));
	free(order);
	return OK;
}

int WrkrBringToFrontElement(int id, int layer) { return restack(id, layer, 1); }
int WrkrSendToBackElement(int id, int layer) { return restack(id, layer, 0); }

/* ---------------------------------------------------------------- groups */

int WrkrGrpCreateGroup(int id, int layer, const wch *name, int userlong, int *group)
{
	Grp *g;
	LY_OR_FAIL;
	*group = 0;
	if ((g = calloc(1, sizeof(Grp))) == NULL || !grow((void **)&ly->gr, ly->ngr, sizeof(Grp *)))
	{
		free(g);
		return ERR_OUT_OF_MEMORY;
	}
	g->id = ++nx->next_group;
	g->name = bstr_copy(name);
	g->userlong = userlong;
	ly->gr[ly->ngr++] = g;
	*group = g->id;
	if (nx->group_created != NULL)
		nx->group_created(nx->id, layer, g->id);
	return OK;
}

int WrkrGrpDestroyGroup(int id, int layer, int group)
{
	int i;
	GR_OR_FAIL;
	if (nx->group_destroyed != NULL)
		nx->group_destroyed(nx->id, layer, group);
	for (i = 0; i < ly->nel; i++)
		if (ly->el[i]->group == group)
			ly->el[i]->group = 0;
	for (i = 0; i < ly->ngr; i++)
		if (ly->gr[i] == g)
		{
			ly->gr[i] = ly->gr[--ly->ngr];
			break;
		}
	gr_free(g);
	return OK;
}

int WrkrGrpGetName(int id, int layer, int group, BSTR *value) { GR_OR_FAIL; *value = bstr_copy(g->name); return OK; }
int WrkrGrpSetName(int id, int layer, int group, const wch *value) { GR_OR_FAIL; bstr_set(&g->name, value); return OK; }
int WrkrGrpGetUserLong(int id, int layer, int group, int *value) { GR_OR_FAIL; *value = g->userlong; return OK; }
int WrkrGrpSetUserLong(int id, int layer, int group, int value) { GR_OR_FAIL; g->userlong = value; return OK; }
int WrkrGrpGetUserString(int id, int layer, int group, BSTR *value) { GR_OR_FAIL; *value = bstr_copy(g->userstring); return OK; }
int WrkrGrpSetUserString(int id, int layer, int group, const wch *value) { GR_OR_FAIL; bstr_set(&g->userstring, value); return OK; }
int WrkrGrpGetYoked(int id, int layer, int group, int *value) { GR_OR_FAIL; *value = g->yoked; return OK; }
int WrkrGrpSetYoked(int id, int layer, int group, int value) { GR_OR_FAIL; g->yoked = value != 0; return OK; }

/* an element belongs to one group at most: adding it to another moves it */
int WrkrGrpAddItem(int id, int layer, int group, int elem)
{
	Elem *e;
	GR_OR_FAIL;
	if ((e = el_get(ly, elem)) == NULL)
		return ERR_ITEM_NOT_FOUND;
	if (e->group == group)
		return ERR_DUPLICATE_ITEM;
	if (!grow((void **)&g->items, g->n, sizeof(int)))
		return ERR_OUT_OF_MEMORY;
	if (e->group != 0)
	{
		Grp *old = gr_get(ly, e->group);
		int i;
		for (i = 0; old != NULL && i < old->n; i++)
			if (old->items[i] == elem)
				old->items[i] = old->items[--old->n];
	}
	g->items[g->n++] = elem;
	e->group = group;
	return OK;
}

int WrkrGrpRemoveItem(int id, int layer, int group, int elem)
{
	int i;
	GR_OR_FAIL;
	for (i = 0; i < g->n; i++)
		if (g->items[i] == elem)
		{
			g->items[i] = g->items[--g->n];
			el_get(ly, elem)->group = 0;
			return OK;
		}
	return ERR_ITEM_NOT_FOUND;
}

static void group_rect(Layer *ly, Grp *g, int *l, int *t, int *r, int *b)
{
	int i;
	*l = *t = *r = *b = 0;
	for (i = 0; i < g->n; i++)
	{
		Elem *e = el_get(ly, g->items[i]);
		if (i == 0 || e->l < *l) *l = e->l;
		if (i == 0 || e->t < *t) *t = e->t;
		if (i == 0 || e->r > *r) *r = e->r;
		if (i == 0 || e->b > *b) *b = e->b;
	}
}

int WrkrGrpGetRect(int id, int layer, int group, int *l, int *t, int *r, int *b) { GR_OR_FAIL; group_rect(ly, g, l, t, r, b); return OK; }

/* moves and sizes the members with the rectangle around them */
int WrkrGrpSetRect(int id, int layer, int group, int l, int t, int r, int b)
{
	int i, ol, ot, or_, ob;
	GR_OR_FAIL;
	group_rect(ly, g, &ol, &ot, &or_, &ob);
	for (i = 0; i < g->n; i++)
	{
		Elem *e = el_get(ly, g->items[i]);
		el_place(e, map_coord(e->l, ol, or_, l, r), map_coord(e->t, ot, ob, t, b),
			map_coord(e->r, ol, or_, l, r), map_coord(e->b, ot, ob, t, b));
		ev_runmode(nx, EV_MOVE, layer, e->id);
	}
	return OK;
}

int WrkrGrpGetSelected(int id, int layer, int group, int *value) { GR_OR_FAIL; *value = g->selected; return OK; }

int WrkrGrpSetSelected(int id, int layer, int group, int value)
{
	int i;
	GR_OR_FAIL;
	g->selected = value != 0;
	for (i = 0; i < g->n; i++)
		el_select(nx, ly, el_get(ly, g->items[i]), g->selected);
	ev_runmode(nx, EV_GROUP_SELECTED, layer, g->selected ? group : 0);
	return OK;
}

int WrkrGrpGetFirstGroupID(int id, int layer, int *group)
{
	LY_OR_FAIL;
	ly->it_grp = 0;
	*group = ly->ngr > 0 ? ly->gr[ly->it_grp++]->id : 0;
	return OK;
}

int WrkrGrpGetNextGroupID(int id, int layer, int *group)
{
	LY_OR_FAIL;
	*group = ly->it_grp < ly->ngr ? ly->gr[ly->it_grp++]->id : 0;
	return OK;
}

int WrkrGrpGetFirstItem(int id, int layer, int group, int *elem)
{
	GR_OR_FAIL;
	ly->it_gitem_group = group;
	ly->it_gitem = 0;
	*elem = g->n > 0 ? g->items[ly->it_gitem++] : 0;
	return OK;
}

int WrkrGrpGetNextItem(int id, int layer, int group, int *elem)
{
	GR_OR_FAIL;
	if (ly->it_gitem_group != group)
		ly->it_gitem = g->n;
	*elem = ly->it_gitem < g->n ? g->items[ly->it_gitem++] : 0;
	return OK;
}

/* ---------------------------------------------------------------- toolbar and tool attributes */

int WrkrGetToolbarHeight(int id, int *value) { NX_OR_FAIL; *value = nx->tb_height; return OK; }
int WrkrSetToolbarHeight(int id, int value) { NX_OR_FAIL; nx->tb_height = value; return OK; }
int WrkrGetToolbarWidth(int id, int *value) { NX_OR_FAIL; *value = nx->tb_width; return OK; }
int WrkrSetToolbarWidth(int id, int value) { NX_OR_FAIL; nx->tb_width = value; return OK; }
/* no toolbar window exists here */
int WrkrGetToolbarHwnd(int id, int *value) { NX_OR_FAIL; *value = 0; return OK; }

int WrkrToolbarGetToolTip(int id, int tool, BSTR *value)
{
	NX_OR_FAIL;
	if (!valid_tool(tool))
		return ERR_INVALID_TOOL;
	*value = bstr_copy(kv_str(&nx->tooldefs, tool, 1, 0));
	return OK;
}

int WrkrToolbarSetToolTip(int id, int tool, const wch *value)
{
	NX_OR_FAIL;
	if (!valid_tool(tool))
		return ERR_INVALID_TOOL;
	return kv_set_str(&nx->tooldefs, tool, 1, 0, value);
}

int WrkrToolbarGetVisible(int id, int layer, int *value) { LY_OR_FAIL; *value = ly->tb_visible; return OK; }
int WrkrToolbarSetVisible(int id, int layer, int value) { LY_OR_FAIL; ly->tb_visible = value != 0; return OK; }
int WrkrToolbarGetEnabled(int id, int layer, int *value) { LY_OR_FAIL; *value = ly->tb_enabled; return OK; }
int WrkrToolbarSetEnabled(int id, int layer, int value) { LY_OR_FAIL; ly->tb_enabled = value != 0; return OK; }
int WrkrToolbarGetTool(int id, int layer, int *value) { LY_OR_FAIL; *value = ly->tb_tool; return OK; }

/* per layer tool flags: 1 enabled, 2 visible, 3 deleted from the toolbar */
static int tool_usable(Layer *ly, int tool)
{
	return valid_tool(tool) && !kv_int(&ly->at, tool, 2, 3, 0);
}

int WrkrToolbarSetTool(int id, int layer, int value)
{
	LY_OR_FAIL;
	if (!tool_usable(ly, value))
		return ERR_INVALID_TOOL;
	ly->tb_tool = value;
	return OK;
}

int WrkrToolbarDeleteTool(int id, int layer, int tool)
{
	LY_OR_FAIL;
	if (!tool_usable(ly, tool) || tool == 0)
		return ERR_INVALID_TOOL;
	if (ly->tb_tool == tool)
		ly->tb_tool = 0;
	return kv_set_int(&ly->at, tool, 2, 3, 1);
}

#define TOOL_FLAG(get, set, flag) \
	int get(int id, int layer, int tool, int *value) \
	{ LY_OR_FAIL; if (!tool_usable(ly, tool)) return ERR_INVALID_TOOL; *value = kv_int(&ly->at, tool, 2, flag, 1); return OK; } \
	int set(int id, int layer, int tool, int value) \
	{ LY_OR_FAIL; if (!tool_usable(ly, tool)) return ERR_INVALID_TOOL; return kv_set_int(&ly->at, tool, 2, flag, value != 0); }
TOOL_FLAG(WrkrToolbarGetToolEnabled, WrkrToolbarSetToolEnabled, 1)
TOOL_FLAG(WrkrToolbarGetToolVisible, WrkrToolbarSetToolVisible, 2)

/* defaults of a tool (instance wide) */
int WrkrGetToolDefaultAttribute(int id, int tool, int code, int *value)
{
	NX_OR_FAIL;
	if (!valid_tool(tool))
		return ERR_INVALID_TOOL;
	*value = kv_int(&nx->tooldefs, tool, 0, code, el_default(code));
	return OK;
}

int WrkrSetToolDefaultAttribute(int id, int tool, int code, int value)
{
	NX_OR_FAIL;
	if (!valid_tool(tool))
		return ERR_INVALID_TOOL;
	return kv_set_int(&nx->tooldefs, tool, 0, code, value);
}

int WrkrGetToolDefaultAttributeBool(int id, int tool, int code, int *value)
{
	int rc;
	*value = 0;
	rc = WrkrGetToolDefaultAttribute(id, tool, code, value);
	*value = *value != 0;
	return rc;
}

int WrkrSetToolDefaultAttributeBool(int id, int tool, int code, int value) { return WrkrSetToolDefaultAttribute(id, tool, code, value != 0); }

int WrkrGetToolDefaultAttributeString(int id, int tool, int code, BSTR *value)
{
	NX_OR_FAIL;
	if (!valid_tool(tool))
		return ERR_INVALID_TOOL;
	bstr_free(*value);
	*value = bstr_copy(kv_str(&nx->tooldefs, tool, 0, code));
	return OK;
}

int WrkrSetToolDefaultAttributeString(int id, int tool, int code, const wch *value)
{
	NX_OR_FAIL;
	if (!valid_tool(tool))
		return ERR_INVALID_TOOL;
	return kv_set_str(&nx->tooldefs, tool, 0, code, value);
}

/* attributes of a tool on one layer; unset ones are the tool's defaults */
int WrkrGetToolAttributeLong(int id, int layer, int tool, int code, int *value)
{
	KV *kv;
	LY_OR_FAIL;
	if (!valid_tool(tool))
		return ERR_INVALID_TOOL;
	kv = kv_find(&ly->at, tool, 1, code, 0);
	*value = kv != NULL ? kv->i : kv_int(&nx->tooldefs, tool, 0, code, el_default(code));
	return OK;
}

int WrkrSetToolAttributeLong(int id, int layer, int tool, int code, int value)
{
	LY_OR_FAIL;
	if (!valid_tool(tool))
		return ERR_INVALID_TOOL;
	return kv_set_int(&ly->at, tool, 1, code, value);
}

int WrkrGetToolAttributeBool(int id, int layer, int tool, int code, int *value)
{
	int rc;
	*value = 0;
	rc = WrkrGetToolAttributeLong(id, layer, tool, code, value);
	*value = *value != 0;
	return rc;
}

int WrkrSetToolAttributeBool(int id, int layer, int tool, int code, int value) { return WrkrSetToolAttributeLong(id, layer, tool, code, value != 0); }

int WrkrGetToolAttributeString(int id, int layer, int tool, int code, BSTR *value)
{
	KV *kv;
	LY_OR_FAIL;
	if (!valid_tool(tool))
		return ERR_INVALID_TOOL;
	kv = kv_find(&ly->at, tool, 1, code, 0);
	bstr_free(*value);
	*value = bstr_copy(kv != NULL ? kv->s : kv_str(&nx->tooldefs, tool, 0, code));
	return OK;
}

int WrkrSetToolAttributeString(int id, int layer, int tool, int code, const wch *value)
{
	LY_OR_FAIL;
	if (!valid_tool(tool))
		return ERR_INVALID_TOOL;
	return kv_set_str(&ly->at, tool, 1, code, value);
}

/* ---------------------------------------------------------------- fonts */

int WrkrGetLayerFont(int id, int layer, int tool, void **font)
{
	LY_OR_FAIL;
	if (tool < TOOL_FIRST || tool > TOOL_LAST)
		return ERR_INVALID_TOOL;
	*font = ly->font[tool - TOOL_FIRST];
	return OK;
}

int WrkrSetLayerFont(int id, int layer, int tool, void *font)
{
	LY_OR_FAIL;
	if (tool < TOOL_FIRST || tool > TOOL_LAST)
		return ERR_INVALID_TOOL;
	font_set(&ly->font[tool - TOOL_FIRST], font);
	return OK;
}

#define DEFAULT_FONT(get, set, field) \
	int get(int id, void **font) { NX_OR_FAIL; *font = nx->field; return OK; } \
	int set(int id, void *font) { NX_OR_FAIL; font_set(&nx->field, font); return OK; }
DEFAULT_FONT(WrkrGetDefaultTextFont, WrkrSetDefaultTextFont, font_text)
DEFAULT_FONT(WrkrGetDefaultStampFont, WrkrSetDefaultStampFont, font_stamp)
DEFAULT_FONT(WrkrGetDefaultRulerFont, WrkrSetDefaultRulerFont, font_ruler)

/* ---------------------------------------------------------------- menus */

static Menu *menu_find(Nx *nx, int type, int tool, int top, int sub)
{
	int i;
	for (i = 0; i < nx->nmenus; i++)
		if (nx->menus[i].type == type && nx->menus[i].tool == tool && nx->menus[i].top == top && nx->menus[i].sub == sub)
			return &nx->menus[i];
	return NULL;
}

#define MENU_OR_FAIL NX_OR_FAIL; Menu *m = menu_find(nx, type, tool, top, sub); if (m == NULL) return ERR_INVALID_MENU_ID

int WrkrMenuGetEnabled(int id, int type, int tool, int *value) { NX_OR_FAIL; *value = kv_int(&nx->defs, 2, type, tool, 1); return OK; }
int WrkrMenuSetEnabled(int id, int type, int tool, int value) { NX_OR_FAIL; return kv_set_int(&nx->defs, 2, type, tool, value != 0); }

int WrkrMenuAddItem(int id, int type, int tool, int top, int sub, const wch *text, int u1, int u2)
{
	Menu *m;
	NX_OR_FAIL;
	if (menu_find(nx, type, tool, top, sub) != NULL)
		return ERR_DUPLICATE_MENU_ID;
	if (!grow((void **)&nx->menus, nx->nmenus, sizeof(Menu)))
		return ERR_OUT_OF_MEMORY;
	m = &nx->menus[nx->nmenus++];
	memset(m, 0, sizeof(*m));
	m->type = type;
	m->tool = tool;
	m->top = top;
	m->sub = sub;
	m->text = bstr_copy(text);
	m->u1 = u1;
	m->u2 = u2;
	m->enabled = m->visible = 1;
	return OK;
}

int WrkrMenuDeleteItem(int id, int type, int tool, int top, int sub, int *found)
{
	Menu *m;
	NX_OR_FAIL;
	m = menu_find(nx, type, tool, top, sub);
	*found = m != NULL;
	if (m != NULL)
	{
		bstr_free(m->text);
		*m = nx->menus[--nx->nmenus];
	}
	return OK;
}

int WrkrMenuChangeItem(int id, int type, int tool, int top, int sub, const wch *text, int *found)
{
	Menu *m;
	NX_OR_FAIL;
	m = menu_find(nx, type, tool, top, sub);
	*found = m != NULL;
	if (m != NULL)
		bstr_set(&m->text, text);
	return OK;
}

int WrkrMenuGetItem(int id, int type, int tool, int top, int sub, BSTR *text) { MENU_OR_FAIL; *text = bstr_copy(m->text); return OK; }

static int menu_next(Nx *nx, int type, int tool, int *top, int *sub)
{
	*top = *sub = 0;
	for (; nx->it_menu < nx->nmenus; nx->it_menu++)
		if (nx->menus[nx->it_menu].type == type && nx->menus[nx->it_menu].tool == tool)
		{
			*top = nx->menus[nx->it_menu].top;
			*sub = nx->menus[nx->it_menu].sub;
			nx->it_menu++;
			break;
		}
	return OK;
}

int WrkrMenuGetFirstItemID(int id, int type, int tool, int *top, int *sub) { NX_OR_FAIL; nx->it_menu = 0; return menu_next(nx, type, tool, top, sub); }
int WrkrMenuGetNextItemID(int id, int type, int tool, int *top, int *sub) { NX_OR_FAIL; return menu_next(nx, type, tool, top, sub); }

/* exclusive: the other items under the same top menu get the opposite state */
static void menu_exclusive(Nx *nx, Menu *m, size_t field, int value)
{
	int i;
	for (i = 0; i < nx->nmenus; i++)
	{
		Menu *o = &nx->menus[i];
		if (o != m && o->type == m->type && o->tool == m->tool && o->top == m->top)
			*(int *)((char *)o + field) = !value;
	}
}

#define MENU_FLAG(get, set, field) \
	int get(int id, int type, int tool, int top, int sub, int *value) { MENU_OR_FAIL; *value = m->field; return OK; } \
	int set(int id, int type, int tool, int top, int sub, int value, int exclusive) \
	{ MENU_OR_FAIL; m->field = value != 0; if (exclusive) menu_exclusive(nx, m, offsetof(Menu, field), m->field); return OK; }
MENU_FLAG(WrkrMenuGetItemChecked, WrkrMenuSetItemChecked, checked)
MENU_FLAG(WrkrMenuGetItemEnabled, WrkrMenuSetItemEnabled, enabled)
MENU_FLAG(WrkrMenuGetItemVisible, WrkrMenuSetItemVisible, visible)
