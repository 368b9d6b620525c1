/*
 * Stand-in for the ISIS scanning workers of IsisXpress 2 (DorreVik.Common.ISISXpress2.2.0.20.0.dll, called by 015's
 * WorkerImports) and IsisXpress 3 (DorreVik.Common.ISISXpress3.3.0.7.0.ssm, called by 016's WorkerImports), with a
 * virtual ISIS scanner in place of the ISIS drivers and a scanner device. IsisXpressWorker.proj builds it with the
 * machine's cc twice into out/, once per version (ISIS_VERSION 2 or 3), each named as its WorkerImports names it.
 *
 * The virtual scanner ("virtual", the only driver) has a flatbed and a feeder of sheets (5, or as many as the advanced
 * setting 0x8011 says), single or both sides. Each page is drawn from the settings (page size, scan area, resolution,
 * samples and bits per pixel, brightness, contrast): a frame, a gray ramp, color bars, the image's number and lines of
 * "text". Pages are written to TIFF (libtiff), JPEG (libjpeg) or DCX files and kept as a packed DIB in memory.
 * Results are the ISIS error codes of the components' ErrorHandler; the unlock calls always refuse.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/mman.h>
#include <jpeglib.h>

#ifndef MAP_FIXED_NOREPLACE
#define MAP_FIXED_NOREPLACE 0x100000
#endif

typedef int BOOL;
#if ISIS_VERSION == 2
typedef int ID;		/* IsisXpress 2 passes its instance id as an int */
typedef int HDIB;	/* and takes the DIB handle as an int */
#else
typedef intptr_t ID;
typedef intptr_t HDIB;
#endif

typedef int (*NotifyProc)(ID id, int msg, int data);
typedef BOOL (*DesignRunProc)(ID id);

/* ErrorHandler's codes */
enum { E_DRIVER = 10000, E_NOT_LOADED, E_RANGE, E_TOO_LONG, E_MEMORY, E_SETTING, E_SCHEMA, E_UNAVAILABLE, E_CONFIG,
	E_CANCEL, E_NO_DIB, E_SEQUENCE = 10014, E_SAVE_TYPE, E_LICENSE };

/* IsisXpress.OnNotify's messages */
enum { WM_FEEDEREMPTY = 0x7675, WM_SCANSTATUS, WM_BEFORESCAN, WM_AFTERSCAN };

/* ScanSettingInfo, then the settings only reachable as advanced settings */
enum { XRESOLUTION, YRESOLUTION, PAGESIZE, BRIGHTNESS, CONTRAST, XPOSITION, YPOSITION, IMAGEWIDTH, IMAGELENGTH, RESUNIT,
	SOURCE, SCANAHEAD, SCANAHEADMAXPAGES, SCANAHEADPAGES, SAMPLESPERPIXEL, BITSPERSAMPLE, ADVANCEDTAG, FEEDERSHEETS,
	SETTINGS };
/* DataTypeInfo */
enum { RANGE_LONG, LIST_LONG, LIST_STRING, STRING, LONG, RATIONAL, LIST_RATIONAL, RANGE_RATIONAL };
/* FileTypeInfo */
enum { TIFF_RAW, TIFF_PACKBITS, TIFF_G3, TIFF_G3M, TIFF_G4, JPEG_COLOR, JPEG_GRAY, DCX };
/* Source */
enum { FLATBED = 2, FEEDER = 3, DUPLEX = 4 };

static const int resolutions[] = { 75, 100, 150, 200, 300, 400, 600 };
static const char *const page_sizes[] = { "Letter", "Legal", "A4", "A5" };
static const int page_hundredths[][2] = { { 850, 1100 }, { 850, 1400 }, { 827, 1169 }, { 583, 827 } };
static const char *const res_units[] = { "Inch" };
static const int sources[] = { FLATBED, FEEDER, DUPLEX };
static const int off_on[] = { 0, 1 };
static const int samples[] = { 1, 3 };
static const int bits[] = { 1, 8 };

struct setting
{
	const char *name;
	int tag;			/* WrkrPutAdvanced's tag: the TIFF tag, else 0x8000 + the setting */
	int type;
	int min, max;			/* RangeLong; RangeRational in hundredths of an inch */
	const int *longs;		/* ListLong */
	const char *const *strings;	/* ListString */
	int count;			/* list items */
	int def;			/* a long, the index of a ListString, hundredths of an inch */
};

static const struct setting settings[SETTINGS] = {
	{ "XResolution", 282, LIST_LONG, 0, 0, resolutions, NULL, 7, 200 },
	{ "YResolution", 283, LIST_LONG, 0, 0, resolutions, NULL, 7, 200 },
	{ "PageSize", 0x8002, LIST_STRING, 0, 0, NULL, page_sizes, 4, 0 },
	{ "Brightness", 0x8003, RANGE_LONG, 0, 255, NULL, NULL, 0, 128 },
	{ "Contrast", 0x8004, RANGE_LONG, 0, 255, NULL, NULL, 0, 128 },
	{ "XPosition", 286, RANGE_RATIONAL, 0, 850, NULL, NULL, 0, 0 },
	{ "YPosition", 287, RANGE_RATIONAL, 0, 1400, NULL, NULL, 0, 0 },
	{ "ImageWidth", 256, RANGE_RATIONAL, 1, 850, NULL, NULL, 0, 850 },
	{ "ImageLength", 257, RANGE_RATIONAL, 1, 1400, NULL, NULL, 0, 1100 },
	{ "ResUnit", 296, LIST_STRING, 0, 0, NULL, res_units, 1, 0 },
	{ "Source", 0x800a, LIST_LONG, 0, 0, sources, NULL, 3, FEEDER },
	{ "ScanAhead", 0x800b, LIST_LONG, 0, 0, off_on, NULL, 2, 0 },
	{ "ScanAheadMaxPages", 0x800c, RANGE_LONG, 1, 100, NULL, NULL, 0, 10 },
	{ "ScanAheadPages", 0x800d, LONG, 0, 0, NULL, NULL, 0, 0 },
	{ "SamplesPerPixel", 277, LIST_LONG, 0, 0, samples, NULL, 2, 1 },
	{ "BitsPerSample", 258, LIST_LONG, 0, 0, bits, NULL, 2, 1 },
	{ "AdvancedTag", -1, LONG, 0, 0, NULL, NULL, 0, 0 },
	{ "FeederSheets", 0x8011, RANGE_LONG, 0, 1000, NULL, NULL, 0, 5 },
};

static const char *const driver = "virtual", *const model = "Virtual ISIS scanner";

#define PATH 512
#define OBJECTS 64

struct image { int width, height, bits, stride, xres, yres; unsigned char *rows; };	/* top down, DIB rows */

struct output { int open, pages; char path[PATH]; void *tiff; FILE *dcx; uint32_t offsets[1024]; };

/* a scanner instance, or an IsisXpress 3 workspace */
struct object
{
	int kind;			/* 0 free, 1 instance, 2 workspace */
	ID id;
	ID workspace;
	NotifyProc notify;
	DesignRunProc design_run;
	int mode, runtime, debug, error_level, eval_mode, use_compression;
	char name[64];
	int loaded, setting, advanced, list_index;
	int value[SETTINGS];		/* longs, the list index of ListStrings */
	int num[SETTINGS], den[SETTINGS];	/* rationals */
	int sheets, ahead, images, scanning, cancel, drivers;
	char file_name[PATH], dir[PATH], root[PATH], schema[PATH];
	int file_type, create_file, use_schema, multi_page, create_dib, flip_dib, file_no;
	unsigned char *dib;
	size_t dib_size;
	int dib_width, dib_height, dib_bits, dib_xpels, dib_ypels;
	void *hbitmap;
	unsigned char *hbitmap_bits;
	char log_path[PATH];
	uint16_t log_path16[PATH];
	char text[PATH];		/* the strings handed out by IsisXpress 3 calls */
};

static struct object objects[OBJECTS + 1];
static struct object *last;		/* the instance of the last call, whose debug log gets the errors */
static char error_text[PATH] = "";

static void trace(struct object *in, const char *format, ...)
{
	FILE *log;
	va_list args;
	if (in == NULL || !in->debug || (log = fopen(in->log_path, "a")) == NULL)
		return;
	fprintf(log, "ISISXpress%d %d: ", ISIS_VERSION, (int)in->id);
	va_start(args, format);
	vfprintf(log, format, args);
	va_end(args);
	fputc('\n', log);
	fclose(log);
}

/* keeps the text of an error for WrkrGetScanErrorString and returns its code */
static int fail(int code, const char *format, ...)
{
	va_list args;
	va_start(args, format);
	vsnprintf(error_text, sizeof(error_text), format, args);
	va_end(args);
	trace(last, "error %d: %s", code, error_text);
	return code;
}

static struct object *find(ID id, int kind)
{
	if (id < 1 || id > OBJECTS || objects[id].kind != kind)
		return NULL;
	return last = &objects[id];
}

#define INSTANCE(id) struct object *in = find(id, 1); if (in == NULL) return fail(E_SEQUENCE, "no IsisXpress instance %d", (int)(id))
#define LOADED(in) if (!(in)->loaded) return fail(E_NOT_LOADED, "no scanner driver is loaded")

/* IsisXpress 2 hands its string in and frees the one handed back; IsisXpress 3 reads a string the worker keeps */
static int text_out(struct object *in, char **out, const char *text)
{
#if ISIS_VERSION == 2
	*out = strdup(text);
#else
	char *buffer = in != NULL ? in->text : error_text;
	if (buffer != text)
		snprintf(buffer, PATH, "%s", text);
	*out = buffer;
#endif
	return 0;
}

static int text_in(char *field, const char *text)
{
	if (text == NULL)
		text = "";
	if (strlen(text) >= PATH)
		return fail(E_TOO_LONG, "%.40s... is longer than %d characters", text, PATH - 1);
	strcpy(field, text);
	return 0;
}

#if ISIS_VERSION == 3
static size_t utf16_length(const uint16_t *s)
{
	size_t n = 0;
	while (s[n])
		n++;
	return n;
}

static void utf16_to_utf8(const uint16_t *s, char *out, size_t size)
{
	size_t n = 0;
	for (; *s && n + 4 < size; s++)
	{
		unsigned c = *s;
		if (c >= 0xd800 && c < 0xdc00 && s[1] >= 0xdc00 && s[1] < 0xe000)
			c = 0x10000 + ((c - 0xd800) << 10) + (*++s - 0xdc00);
		if (c < 0x80)
			out[n++] = (char)c;
		else if (c < 0x800)
			out[n++] = (char)(0xc0 | c >> 6), out[n++] = (char)(0x80 | (c & 0x3f));
		else if (c < 0x10000)
			out[n++] = (char)(0xe0 | c >> 12), out[n++] = (char)(0x80 | (c >> 6 & 0x3f)), out[n++] = (char)(0x80 | (c & 0x3f));
		else
			out[n++] = (char)(0xf0 | c >> 18), out[n++] = (char)(0x80 | (c >> 12 & 0x3f)),
			out[n++] = (char)(0x80 | (c >> 6 & 0x3f)), out[n++] = (char)(0x80 | (c & 0x3f));
	}
	out[n] = 0;
}

#endif

static void utf8_to_utf16(const char *s, uint16_t *out, size_t size)
{
	const unsigned char *p = (const unsigned char *)s;
	size_t n = 0;
	while (*p && n + 2 < size)
	{
		unsigned c = *p++;
		int more = c >= 0xf0 ? 3 : c >= 0xe0 ? 2 : c >= 0xc0 ? 1 : 0;
		c &= more == 3 ? 0x07 : more == 2 ? 0x0f : more == 1 ? 0x1f : 0xff;
		while (more-- > 0 && (*p & 0xc0) == 0x80)
			c = c << 6 | (*p++ & 0x3f);
		if (c >= 0x10000)
			out[n++] = (uint16_t)(0xd800 + ((c - 0x10000) >> 10)), c = 0xdc00 + ((c - 0x10000) & 0x3ff);
		out[n++] = (uint16_t)c;
	}
	out[n] = 0;
}

static void set_log_path(struct object *in, const char *path)
{
	snprintf(in->log_path, PATH, "%s", path);
	utf8_to_utf16(in->log_path, in->log_path16, PATH);
}

/* ---- libtiff (TIFF files) and libgdiplus (HBITMAPs), found at run time ---- */

static struct
{
	void *(*Open)(const char *, const char *);
	int (*SetField)(void *, unsigned, ...);
	int (*WriteScanline)(void *, void *, unsigned, unsigned short);
	int (*WriteDirectory)(void *);
	void (*Close)(void *);
} tiff;

static struct
{
	int (*Startup)(uintptr_t *, const void *, void *);
	int (*FromScan0)(int, int, int, int, void *, void **);
	int (*Dispose)(void *);
} gdip;

static void *open_library(const char *const *names)
{
	void *library = NULL;
	for (; library == NULL && *names != NULL; names++)
		library = dlopen(*names, RTLD_NOW);
	return library;
}

static int load_tiff(void)
{
	static const char *const names[] = { "libtiff.so.6", "libtiff.so.5", "libtiff.so", NULL };
	void *library;
	if (tiff.Close != NULL)
		return 0;
	if ((library = open_library(names)) == NULL)
		return fail(E_SAVE_TYPE, "TIFF files need libtiff, which is not installed");
	*(void **)&tiff.Open = dlsym(library, "TIFFOpen");
	*(void **)&tiff.SetField = dlsym(library, "TIFFSetField");
	*(void **)&tiff.WriteScanline = dlsym(library, "TIFFWriteScanline");
	*(void **)&tiff.WriteDirectory = dlsym(library, "TIFFWriteDirectory");
	*(void **)&tiff.Close = dlsym(library, "TIFFClose");
	return 0;
}

static int load_gdiplus(void)
{
	static const char *const names[] = { "libgdiplus.so.0", "libgdiplus.so", NULL };
	struct { uint32_t version; void *callback; BOOL no_thread, no_codecs; } input = { 1, NULL, 0, 0 };
	uintptr_t token;
	void *library;
	if (gdip.Dispose != NULL)
		return 0;
	if ((library = open_library(names)) == NULL)
		return fail(E_SAVE_TYPE, "bitmaps need libgdiplus, which is not installed");
	*(void **)&gdip.Startup = dlsym(library, "GdiplusStartup");
	*(void **)&gdip.FromScan0 = dlsym(library, "GdipCreateBitmapFromScan0");
	*(void **)&gdip.Dispose = dlsym(library, "GdipDisposeImage");
	gdip.Startup(&token, &input, NULL);
	return 0;
}

/* ---- settings ---- */

static double hundredths_of(struct object *in, int s)
{
	return 100.0 * in->num[s] / in->den[s];
}

static void set_defaults(struct object *in)
{
	int s;
	for (s = 0; s < SETTINGS; s++)
	{
		in->value[s] = settings[s].def;
		in->num[s] = settings[s].def;
		in->den[s] = 100;
	}
}

/* the setting that the Setting calls address: ScanSetting, or with AdvancedTag the one of the advanced tag */
static int current(struct object *in, int *s)
{
	LOADED(in);
	if (in->setting != ADVANCEDTAG)
		*s = in->setting;
	else
		for (*s = 0; *s < SETTINGS && (*s == ADVANCEDTAG || settings[*s].tag != in->advanced); ++*s)
			;
	if (*s == SETTINGS)
		return fail(E_UNAVAILABLE, "the scanner has no setting of tag %d", in->advanced);
	return 0;
}

static int put_long(struct object *in, int s, int value)
{
	int i;
	const struct setting *d = &settings[s];
	if (d->type == RANGE_LONG && (value < d->min || value > d->max))
		return fail(E_RANGE, "%s %d is not within %d to %d", d->name, value, d->min, d->max);
	for (i = 0; d->type == LIST_LONG && i < d->count && d->longs[i] != value; i++)
		;
	if (d->type != RANGE_LONG && (d->type != LIST_LONG || i == d->count))
		return fail(E_SETTING, "%s cannot be set to %d", d->name, value);
	in->value[s] = value;
	return 0;
}

static int put_string(struct object *in, int s, const char *value)
{
	int i;
	const struct setting *d = &settings[s];
	for (i = 0; d->type == LIST_STRING && i < d->count && strcasecmp(d->strings[i], value) != 0; i++)
		;
	if (d->type != LIST_STRING || i == d->count)
		return fail(E_SETTING, "%s cannot be set to \"%s\"", d->name, value);
	in->value[s] = i;
	if (s == PAGESIZE)
	{
		/* the scan area becomes the page */
		in->num[XPOSITION] = in->num[YPOSITION] = 0;
		in->num[IMAGEWIDTH] = page_hundredths[i][0];
		in->num[IMAGELENGTH] = page_hundredths[i][1];
		in->den[XPOSITION] = in->den[YPOSITION] = in->den[IMAGEWIDTH] = in->den[IMAGELENGTH] = 100;
	}
	return 0;
}

static int put_rational(struct object *in, int s, int num, int den)
{
	const struct setting *d = &settings[s];
	if (d->type != RANGE_RATIONAL || den <= 0)
		return fail(E_SETTING, "%s cannot be set to %d/%d", d->name, num, den);
	if ((double)num * 100 < (double)d->min * den || (double)num * 100 > (double)d->max * den)
		return fail(E_RANGE, "%s %d/%d is not within %d/100 to %d/100 inch", d->name, num, den, d->min, d->max);
	in->num[s] = num;
	in->den[s] = den;
	return 0;
}

static void reduced(int num, int den, int *out_num, int *out_den)
{
	int a = num, b = den, t;
	while (b != 0)
		t = a % b, a = b, b = t;
	if (a == 0)
		a = 1;
	*out_num = num / a;
	*out_den = den / a;
}

/* ---- the page the virtual scanner sees ---- */

static const unsigned char digits[10][7] = {
	{ 0x0e, 0x11, 0x13, 0x15, 0x19, 0x11, 0x0e }, { 0x04, 0x0c, 0x04, 0x04, 0x04, 0x04, 0x0e },
	{ 0x0e, 0x11, 0x01, 0x02, 0x04, 0x08, 0x1f }, { 0x1f, 0x02, 0x04, 0x02, 0x01, 0x11, 0x0e },
	{ 0x02, 0x06, 0x0a, 0x12, 0x1f, 0x02, 0x02 }, { 0x1f, 0x10, 0x1e, 0x01, 0x01, 0x11, 0x0e },
	{ 0x06, 0x08, 0x10, 0x1e, 0x11, 0x11, 0x0e }, { 0x1f, 0x01, 0x02, 0x04, 0x08, 0x08, 0x08 },
	{ 0x0e, 0x11, 0x11, 0x0e, 0x11, 0x11, 0x0e }, { 0x0e, 0x11, 0x11, 0x0f, 0x01, 0x02, 0x0c },
};

/* the color at (x, y) inches on a sheet of w by h inches that carries the number n; black beside the sheet */
static void paper(double x, double y, double w, double h, int n, int rgb[3])
{
	char number[12];
	int len = snprintf(number, sizeof(number), "%d", n), column, line, v = 255;
	double text = (y - 5.0) / 0.25;
	rgb[0] = rgb[1] = rgb[2] = 0;
	if (x < 0 || y < 0 || x >= w || y >= h)
		return;
	line = (int)text;
	if (x >= 0.25 && y >= 0.25 && x < w - 0.25 && y < h - 0.25 && (x < 0.29 || y < 0.29 || x >= w - 0.29 || y >= h - 0.29))
		v = 0;	/* a frame */
	else if (x >= 0.75 && x < w - 0.75 && y >= 0.75 && y < 1.25)
		v = (int)(255 * (x - 0.75) / (w - 1.5));
	else if (x >= 0.75 && x < w - 0.75 && y >= 1.5 && y < 2.0)
	{
		rgb[(int)(3 * (x - 0.75) / (w - 1.5))] = 200;
		return;
	}
	else if (x >= 0.75 && y >= 2.5 && y < 2.5 + 7 * 0.3 && (column = (int)((x - 0.75) / 0.3)) < 6 * len)
	{
		if (column % 6 < 5 && digits[number[column / 6] - '0'][(int)((y - 2.5) / 0.3)] & (0x10 >> column % 6))
			v = 0;
	}
	else if (x >= 0.75 && y >= 5.0 && y < h - 1.0 && line % 5 != 4 && text - line < 0.32 && x < (line % 5 == 3 ? w / 2 : w - 0.75))
		v = 0;	/* lines of text in paragraphs of four */
	rgb[0] = rgb[1] = rgb[2] = v;
}

static int notify(struct object *in, int msg, int data)
{
	if (in->notify == NULL)
		return msg == WM_FEEDEREMPTY;	/* nobody to refill the feeder: stop */
	return in->notify(in->id, msg, data);
}

static int clamp(double v)
{
	return v < 0 ? 0 : v > 255 ? 255 : (int)v;
}

/* the color of pixel i of a DIB row of 1 (0 black, 1 white), 8 (gray) or 24 (BGR) bits per pixel */
static void pixel(const unsigned char *row, int bits, int i, int rgb[3])
{
	if (bits == 24)
		rgb[0] = row[3 * i + 2], rgb[1] = row[3 * i + 1], rgb[2] = row[3 * i];
	else
		rgb[0] = rgb[1] = rgb[2] = bits == 8 ? row[i] : (row[i / 8] & 0x80 >> i % 8) ? 255 : 0;
}

/* scans the scan area of the sheet numbered n into im, telling the progress by quarters */
static int render(struct object *in, int n, struct image *im)
{
	double w = page_hundredths[in->value[PAGESIZE]][0] / 100.0, h = page_hundredths[in->value[PAGESIZE]][1] / 100.0;
	double x0 = hundredths_of(in, XPOSITION) / 100, y0 = hundredths_of(in, YPOSITION) / 100;
	double brightness = in->value[BRIGHTNESS] - 128, contrast = in->value[CONTRAST] / 128.0;
	int i, j, c, gray, rgb[3], quarter = -1;
	im->xres = in->value[XRESOLUTION];
	im->yres = in->value[YRESOLUTION];
	im->width = (int)(hundredths_of(in, IMAGEWIDTH) * im->xres / 100 + 0.5);
	im->height = (int)(hundredths_of(in, IMAGELENGTH) * im->yres / 100 + 0.5);
	im->width = im->width < 1 ? 1 : im->width;
	im->height = im->height < 1 ? 1 : im->height;
	im->bits = in->value[SAMPLESPERPIXEL] * in->value[BITSPERSAMPLE];
	im->stride = (im->width * im->bits + 31) / 32 * 4;
	if ((im->rows = calloc((size_t)im->stride, im->height)) == NULL)
		return fail(E_MEMORY, "no memory for a page of %d x %d pixels", im->width, im->height);
	for (j = 0; j < im->height; j++)
	{
		unsigned char *row = im->rows + (size_t)j * im->stride;
		if (j * 4 / im->height != quarter)
		{
			quarter = j * 4 / im->height;
			notify(in, WM_SCANSTATUS, quarter * 25);
			if (in->cancel == 2)
			{
				free(im->rows);
				return fail(E_CANCEL, "the scan was cancelled");
			}
		}
		for (i = 0; i < im->width; i++)
		{
			paper(x0 + (i + 0.5) / im->xres, y0 + (j + 0.5) / im->yres, w, h, n, rgb);
			for (c = 0; c < 3; c++)
				rgb[c] = clamp((rgb[c] - 128) * contrast + 128 + brightness);
			gray = (rgb[0] * 299 + rgb[1] * 587 + rgb[2] * 114) / 1000;
			if (im->bits == 24)
				row[3 * i] = (unsigned char)rgb[2], row[3 * i + 1] = (unsigned char)rgb[1], row[3 * i + 2] = (unsigned char)rgb[0];
			else if (im->bits == 8)
				row[i] = (unsigned char)gray;
			else if (gray >= 128)
				row[i / 8] |= 0x80 >> i % 8;
		}
	}
	notify(in, WM_SCANSTATUS, 100);
	return 0;
}

/* ---- files ---- */

static void put16(unsigned char *p, int v)
{
	p[0] = (unsigned char)v;
	p[1] = (unsigned char)(v >> 8);
}

static void put32(unsigned char *p, uint32_t v)
{
	put16(p, (int)(v & 0xffff));
	put16(p + 2, (int)(v >> 16));
}

/* the file of number n: Filename, or with UseSchema Root and FileSchema with its run of # made the number; in Directory */
static int file_name(struct object *in, int n, char *path)
{
	char name[PATH];
	const char *hash = strchr(in->schema, '#');
	int digits = 0;
	if (in->use_schema)
	{
		if (hash == NULL)
			return fail(E_SCHEMA, "the file schema \"%s\" has no # for the page number", in->schema);
		while (hash[digits] == '#')
			digits++;
		snprintf(name, PATH, "%s%.*s%0*d%s", in->root, (int)(hash - in->schema), in->schema, digits, n, hash + digits);
	}
	else
		snprintf(name, PATH, "%s", in->file_name);
	if (name[0] == 0)
		return fail(E_SCHEMA, "no output file name");
	if (name[0] == '/' || in->dir[0] == 0)
		snprintf(path, PATH, "%s", name);
	else
		snprintf(path, PATH, "%s/%s", in->dir, name);
	return 0;
}

static int tiff_page(struct object *in, struct output *out, const char *path, const struct image *im)
{
	static const int compression[] = { 1, 32773, 3, 3, 4 };
	unsigned char *rgb = NULL, *row;
	int i, j, ok = 1;
	if (out->tiff == NULL && (out->tiff = tiff.Open(path, "w")) == NULL)
		return fail(E_SCHEMA, "cannot write %s", path);
	if (im->bits == 24 && (rgb = malloc((size_t)im->width * 3)) == NULL)
		return fail(E_MEMORY, "no memory for a row of %d pixels", im->width);
	tiff.SetField(out->tiff, 256, im->width);
	tiff.SetField(out->tiff, 257, im->height);
	tiff.SetField(out->tiff, 258, im->bits == 1 ? 1 : 8);
	tiff.SetField(out->tiff, 277, im->bits == 24 ? 3 : 1);
	tiff.SetField(out->tiff, 259, compression[in->file_type]);
	if (in->file_type == TIFF_G3 || in->file_type == TIFF_G3M)
		tiff.SetField(out->tiff, 292, in->file_type == TIFF_G3M ? 1 : 0);	/* T4Options: 2-D coding */
	tiff.SetField(out->tiff, 262, im->bits == 24 ? 2 : 1);			/* RGB, BlackIsZero */
	tiff.SetField(out->tiff, 284, 1);
	tiff.SetField(out->tiff, 282, (double)im->xres);
	tiff.SetField(out->tiff, 283, (double)im->yres);
	tiff.SetField(out->tiff, 296, 2);
	for (j = 0; ok && j < im->height; j++)
	{
		row = im->rows + (size_t)j * im->stride;
		for (i = 0; rgb != NULL && i < im->width; i++)
			rgb[3 * i] = row[3 * i + 2], rgb[3 * i + 1] = row[3 * i + 1], rgb[3 * i + 2] = row[3 * i];
		ok = tiff.WriteScanline(out->tiff, rgb != NULL ? rgb : row, (unsigned)j, 0) == 1;
	}
	free(rgb);
	if (!ok || !tiff.WriteDirectory(out->tiff))
		return fail(E_SCHEMA, "cannot write %s", path);
	return 0;
}

static int jpeg_page(struct object *in, const char *path, const struct image *im)
{
	struct jpeg_compress_struct c;
	struct jpeg_error_mgr err;
	int gray = in->file_type == JPEG_GRAY, i, rgb[3], ok = 0;
	unsigned char *row = malloc((size_t)im->width * 3), *data = NULL;
	unsigned long size = 0;
	FILE *f;
	if (row == NULL)
		return fail(E_MEMORY, "no memory for a row of %d pixels", im->width);
	c.err = jpeg_std_error(&err);
	jpeg_create_compress(&c);
	jpeg_mem_dest(&c, &data, &size);
	c.image_width = (unsigned)im->width;
	c.image_height = (unsigned)im->height;
	c.input_components = gray ? 1 : 3;
	c.in_color_space = gray ? JCS_GRAYSCALE : JCS_RGB;
	jpeg_set_defaults(&c);
	c.density_unit = 1;	/* dots per inch */
	c.X_density = (UINT16)im->xres;
	c.Y_density = (UINT16)im->yres;
	jpeg_start_compress(&c, TRUE);
	while (c.next_scanline < c.image_height)
	{
		for (i = 0; i < im->width; i++)
		{
			pixel(im->rows + (size_t)c.next_scanline * im->stride, im->bits, i, rgb);
			if (gray)
				row[i] = (unsigned char)((rgb[0] * 299 + rgb[1] * 587 + rgb[2] * 114) / 1000);
			else
				row[3 * i] = (unsigned char)rgb[0], row[3 * i + 1] = (unsigned char)rgb[1], row[3 * i + 2] = (unsigned char)rgb[2];
		}
		jpeg_write_scanlines(&c, &row, 1);
	}
	jpeg_finish_compress(&c);
	jpeg_destroy_compress(&c);
	free(row);
	if ((f = fopen(path, "wb")) != NULL)
	{
		ok = fwrite(data, 1, size, f) == size;
		ok = fclose(f) == 0 && ok;
	}
	free(data);
	return ok ? 0 : fail(E_SCHEMA, "cannot write %s", path);
}

/* one PCX line of a plane: runs of up to 63 bytes */
static void pcx_line(FILE *f, const unsigned char *p, int n)
{
	int i = 0, run;
	while (i < n)
	{
		for (run = 1; i + run < n && run < 63 && p[i + run] == p[i]; run++)
			;
		if (run > 1 || p[i] >= 0xc0)
			fputc(0xc0 | run, f);
		fputc(p[i], f);
		i += run;
	}
}

/* DCX: a list of the offsets of up to 1023 PCX pages, then the pages */
static int dcx_page(struct output *out, const char *path, const struct image *im)
{
	unsigned char header[128] = { 10, 5, 1 }, *plane;
	int planes = im->bits == 24 ? 3 : 1, line = ((im->bits == 1 ? (im->width + 7) / 8 : im->width) + 1) & ~1, i, j, c;
	if (out->dcx == NULL)
	{
		if ((out->dcx = fopen(path, "wb")) == NULL)
			return fail(E_SCHEMA, "cannot write %s", path);
		fseek(out->dcx, 4 * 1025, SEEK_SET);
	}
	if (out->pages == 1023)
		return fail(E_SAVE_TYPE, "a DCX file holds 1023 pages");
	if ((plane = calloc((size_t)line, 1)) == NULL)
		return fail(E_MEMORY, "no memory for a row of %d pixels", im->width);
	out->offsets[out->pages++] = (uint32_t)ftell(out->dcx);
	header[3] = (unsigned char)(im->bits == 1 ? 1 : 8);
	put16(header + 8, im->width - 1);
	put16(header + 10, im->height - 1);
	put16(header + 12, im->xres);
	put16(header + 14, im->yres);
	memset(header + 19, 255, 3);	/* colors 0 and 1: black and white */
	header[65] = (unsigned char)planes;
	put16(header + 66, line);
	put16(header + 68, im->bits == 24 ? 1 : 2);
	fwrite(header, 1, sizeof(header), out->dcx);
	for (j = 0; j < im->height; j++)
		for (c = 0; c < planes; c++)
		{
			const unsigned char *row = im->rows + (size_t)j * im->stride;
			for (i = 0; i < line; i++)
				plane[i] = im->bits == 24 ? (i < im->width ? row[3 * i + 2 - c] : 0) : row[i < im->stride ? i : 0];
			pcx_line(out->dcx, plane, line);
		}
	free(plane);
	if (im->bits == 8)
	{
		fputc(12, out->dcx);
		for (i = 0; i < 256 * 3; i++)
			fputc(i / 3, out->dcx);
	}
	return ferror(out->dcx) ? fail(E_SCHEMA, "cannot write %s", path) : 0;
}

static int close_output(struct output *out)
{
	unsigned char head[4 * 1025];
	int i, ok = 1;
	if (out->tiff != NULL)
		tiff.Close(out->tiff);
	if (out->dcx != NULL)
	{
		memset(head, 0, sizeof(head));
		put32(head, 987654321);
		for (i = 0; i < out->pages; i++)
			put32(head + 4 + 4 * i, out->offsets[i]);
		fseek(out->dcx, 0, SEEK_SET);
		ok = fwrite(head, 1, sizeof(head), out->dcx) == sizeof(head);
		ok = fclose(out->dcx) == 0 && ok;
	}
	memset(out, 0, sizeof(*out));
	return ok ? 0 : fail(E_SCHEMA, "cannot write the DCX file");
}

static int write_page(struct object *in, struct output *out, const struct image *im)
{
	int rc = 0;
	if (!out->open && (rc = file_name(in, ++in->file_no, out->path)) != 0)
		return rc;
	out->open = 1;
	if (in->file_type <= TIFF_G4)
		rc = tiff_page(in, out, out->path, im);
	else if (in->file_type == DCX)
		rc = dcx_page(out, out->path, im);
	else
		rc = jpeg_page(in, out->path, im);
	trace(in, "written to %s", out->path);
	if (!in->multi_page)
		rc = close_output(out) != 0 && rc == 0 ? E_SCHEMA : rc;
	return rc;
}

/* ---- DIBs ---- */

/* A DIB handle is the address of the packed DIB (BITMAPINFOHEADER, colors, rows); IsisXpress 2 keeps it in an int,
   so it is placed below 2 GB. */
static unsigned char *low_alloc(size_t size)
{
	uintptr_t at;
	void *p;
	for (at = 0x10000000; at + size < 0x80000000u; at += 0x1000000)
	{
		p = mmap((void *)at, size, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
		if (p == MAP_FAILED)
			continue;
		if ((uintptr_t)p + size <= 0x80000000u)
			return p;
		munmap(p, size);
	}
	return NULL;
}

static void free_dib(struct object *in)
{
	if (in->hbitmap != NULL)
		gdip.Dispose(in->hbitmap);
	free(in->hbitmap_bits);
	if (in->dib != NULL)
		munmap(in->dib, in->dib_size);
	in->hbitmap = NULL;
	in->hbitmap_bits = NULL;
	in->dib = NULL;
}

static int pels(int dpi)
{
	return (int)(dpi * 10000 / 254.0 + 0.5);
}

static int colors_of(int bits)
{
	return bits == 24 ? 0 : 1 << bits;
}

/* row j from the top of the DIB: bottom up, or top down when flipped (negative height) */
static unsigned char *dib_row(struct object *in, int j)
{
	int stride = (in->dib_width * in->dib_bits + 31) / 32 * 4, flipped = (int32_t)(in->dib[8] | in->dib[9] << 8 | in->dib[10] << 16 | (uint32_t)in->dib[11] << 24) < 0;
	return in->dib + 40 + 4 * colors_of(in->dib_bits) + (size_t)(flipped ? j : in->dib_height - 1 - j) * stride;
}

static int keep_dib(struct object *in, const struct image *im)
{
	int colors = colors_of(im->bits), i, j;
	size_t size = 40 + 4 * (size_t)colors + (size_t)im->stride * im->height;
	unsigned char *dib = low_alloc(size), *p;
	if (dib == NULL)
		return fail(E_MEMORY, "no memory below 2 GB for a DIB of %lu bytes", (unsigned long)size);
	free_dib(in);
	put32(dib, 40);
	put32(dib + 4, (uint32_t)im->width);
	put32(dib + 8, (uint32_t)(in->flip_dib ? -im->height : im->height));
	put16(dib + 12, 1);
	put16(dib + 14, im->bits);
	put32(dib + 20, (uint32_t)(im->stride * im->height));
	put32(dib + 24, (uint32_t)pels(im->xres));
	put32(dib + 28, (uint32_t)pels(im->yres));
	put32(dib + 32, (uint32_t)colors);
	for (i = 0; i < colors; i++)
	{
		p = dib + 40 + 4 * i;
		p[0] = p[1] = p[2] = (unsigned char)(colors == 2 ? 255 * i : i);
	}
	in->dib = dib;
	in->dib_size = size;
	in->dib_width = im->width;
	in->dib_height = im->height;
	in->dib_bits = im->bits;
	in->dib_xpels = pels(im->xres);
	in->dib_ypels = pels(im->yres);
	for (j = 0; j < im->height; j++)
		memcpy(dib_row(in, j), im->rows + (size_t)j * im->stride, (size_t)im->stride);
	return 0;
}

/* ---- scanning ---- */

static int check_scan(struct object *in)
{
	char path[PATH];
	int rc, bits = in->value[SAMPLESPERPIXEL] * in->value[BITSPERSAMPLE];
	LOADED(in);
	if (in->scanning)
		return fail(E_SEQUENCE, "a scan is running");
	if (bits == 3)
		return fail(E_SETTING, "the scanner has no pixels of 3 samples of 1 bit");
	if (!in->create_file)
		return 0;
	if ((rc = file_name(in, 1, path)) != 0)
		return rc;
	if (in->file_type >= TIFF_G3 && in->file_type <= TIFF_G4 && bits != 1)
		return fail(E_SAVE_TYPE, "CCITT compression needs 1 bit per pixel");
	if ((in->file_type == JPEG_COLOR || in->file_type == JPEG_GRAY) && in->multi_page)
		return fail(E_SAVE_TYPE, "a JPEG file holds one page");
	if (in->file_type <= TIFF_G4)
		return load_tiff();
	return 0;
}

static int scan_page(struct object *in, struct output *out, int page)
{
	struct image im;
	int rc = 0;
	notify(in, WM_BEFORESCAN, page);
	if ((rc = render(in, ++in->images, &im)) != 0)
		return rc;
	trace(in, "page %d: image %d, %d x %d pixels of %d bits", page, in->images, im.width, im.height, im.bits);
	if (in->create_file)
		rc = write_page(in, out, &im);
	if (rc == 0 && in->create_dib)
		rc = keep_dib(in, &im);
	free(im.rows);
	if (rc == 0)
		notify(in, WM_AFTERSCAN, page);
	return rc;
}

/* a batch scans sheets until the feeder is empty and the FeederEmpty answer is to stop (else the feeder is filled
   again); a single scan, or one from the flatbed, scans one sheet. With ScanAhead a single scan from the feeder
   takes up to ScanAheadMaxPages sheets more, which the next scans take first. */
static int scan(struct object *in, int batch)
{
	struct output out;
	int rc, page = 0, side, flatbed = in->value[SOURCE] == FLATBED, sides = in->value[SOURCE] == DUPLEX ? 2 : 1;
	if ((rc = check_scan(in)) != 0)
		return rc;
	memset(&out, 0, sizeof(out));
	in->scanning = 1;
	in->cancel = 0;
	if (in->sheets == 0)
		in->sheets = in->value[FEEDERSHEETS];	/* the operator fills the feeder */
	while (rc == 0 && in->cancel == 0)
	{
		if (!flatbed && in->ahead == 0 && in->sheets == 0)
		{
			if (notify(in, WM_FEEDEREMPTY, page) != 0 || (in->sheets = in->value[FEEDERSHEETS]) == 0)
				break;
			continue;
		}
		if (!flatbed && in->ahead > 0)
			in->ahead--;
		else if (!flatbed)
			in->sheets--;
		while (!batch && !flatbed && in->value[SCANAHEAD] && in->ahead < in->value[SCANAHEADMAXPAGES] && in->sheets > 0)
			in->ahead++, in->sheets--;
		for (side = 0; rc == 0 && side < sides && in->cancel != 2; side++)
			rc = scan_page(in, &out, ++page);
		if (!batch || flatbed)
			break;
	}
	if (close_output(&out) != 0 && rc == 0)
		rc = E_SCHEMA;
	in->scanning = 0;
	if (rc == 0 && in->cancel == 2)
		rc = fail(E_CANCEL, "the scan was cancelled");
	return rc;
}

/* ---- the entry points ---- */

static struct object *new_object(int kind)
{
	ID id;
	for (id = 1; id <= OBJECTS && objects[id].kind != 0; id++)
		;
	if (id > OBJECTS)
		return NULL;
	memset(&objects[id], 0, sizeof(objects[id]));
	objects[id].kind = kind;
	objects[id].id = id;
	return &objects[id];
}

#if ISIS_VERSION == 2
int WrkrScanInit(intptr_t *id, int mode)
#else
int WrkrScanInit(intptr_t *id, int mode, intptr_t workspace)
#endif
{
	const char *tmp = getenv("TMPDIR");
	char path[PATH];
	struct object *in = new_object(1);
	*id = 0;
	if (in == NULL)
		return fail(E_MEMORY, "more than %d IsisXpress instances", OBJECTS);
	in->mode = mode;
#if ISIS_VERSION == 3
	in->workspace = workspace;
#endif
	in->create_dib = 1;
	set_defaults(in);
	snprintf(path, PATH, "%s/ISISXpress%d.log", tmp != NULL && *tmp ? tmp : "/tmp", ISIS_VERSION);
	set_log_path(in, path);
	*id = in->id;
	return 0;
}

/* the handle of the instance or workspace for the imaging library */
int WrkrScanInit2(ID id, intptr_t *peg)
{
	if (find(id, 1) == NULL && find(id, 2) == NULL)
		return fail(E_SEQUENCE, "no IsisXpress instance %d", (int)id);
	*peg = 0x1000 + id;
	return 0;
}

int WrkrSetRuntime(ID id, int mode)
{
	INSTANCE(id);
	in->runtime = mode;
	return 0;
}

int WrkrScanDestroy(ID id)
{
	INSTANCE(id);
	if (in->scanning)
		return fail(E_SEQUENCE, "a scan is running");
	free_dib(in);
	in->kind = 0;
	last = NULL;
	return 0;
}

int WrkrScanSetNotify(ID id, NotifyProc notify, int user)
{
	INSTANCE(id);
	in->notify = notify;
	return 0;
}

/* the callback that says whether the component is in design mode, where no driver is loaded */
int DesignRun(ID id, DesignRunProc design_run, int user)
{
	struct object *o = find(id, 1) != NULL ? &objects[id] : find(id, 2);
	if (o == NULL)
		return fail(E_SEQUENCE, "no IsisXpress instance %d", (int)id);
	o->design_run = design_run;
	return 0;
}

#define GET_INT(name, field) int name(ID id, int *value) { INSTANCE(id); *value = in->field; return 0; }
#define PUT_BOOL(name, field) int name(ID id, BOOL value) { INSTANCE(id); in->field = value != 0; return 0; }
#define GET_TEXT(name, field) int name(ID id, char **value) { INSTANCE(id); return text_out(in, value, in->field); }
#define PUT_TEXT(name, field) int name(ID id, const char *value) { INSTANCE(id); in->file_no = 0; return text_in(in->field, value); }

GET_INT(WrkrGetDebug, debug)
PUT_BOOL(WrkrPutDebug, debug)
GET_INT(WrkrGetErrorLevel, error_level)
GET_INT(WrkrGetUseCompression, use_compression)
PUT_BOOL(WrkrPutUseCompression, use_compression)
GET_INT(WrkrGetScannerLoaded, loaded)
GET_TEXT(WrkrGetScanName, name)
GET_TEXT(WrkrGetScanFileName, file_name)
PUT_TEXT(WrkrPutScanFileName, file_name)
GET_TEXT(WrkrGetScanFileDir, dir)
PUT_TEXT(WrkrPutScanFileDir, dir)
GET_TEXT(WrkrGetScanFileRoot, root)
PUT_TEXT(WrkrPutScanFileRoot, root)
GET_TEXT(WrkrGetScanFileSchema, schema)
PUT_TEXT(WrkrPutScanFileSchema, schema)
GET_INT(WrkrGetSaveFileType, file_type)
GET_INT(WrkrGetCreateFile, create_file)
PUT_BOOL(WrkrPutCreateFile, create_file)
GET_INT(WrkrGetUseSchema, use_schema)
PUT_BOOL(WrkrPutUseSchema, use_schema)
GET_INT(WrkrGetScanMultiPage, multi_page)
PUT_BOOL(WrkrPutScanMultiPage, multi_page)
GET_INT(WrkrGetCreateDib, create_dib)
PUT_BOOL(WrkrPutCreateDib, create_dib)
GET_INT(WrkrGetFlipDib, flip_dib)
PUT_BOOL(WrkrPutFlipDib, flip_dib)
GET_INT(WrkrGetScanSetting, setting)
GET_INT(WrkrGetAdvanced, advanced)

int WrkrPutErrorLevel(ID id, int value)
{
	INSTANCE(id);
	if (value < 0 || value > 2)
		return fail(E_RANGE, "no error level %d", value);
	in->error_level = value;
	return 0;
}

int WrkrPutSaveFileType(ID id, int value)
{
	INSTANCE(id);
	if (value < TIFF_RAW || value > DCX)
		return fail(E_SAVE_TYPE, "no file type %d", value);
	in->file_type = value;
	return 0;
}

static int put_scan_name(struct object *in, const char *value)
{
	if (value == NULL)
		value = "";
	if (strlen(value) >= sizeof(in->name))
		return fail(E_TOO_LONG, "the scanner name %.40s... is too long", value);
	if (strcmp(in->name, value) != 0)
		in->loaded = 0;
	strcpy(in->name, value);
	return 0;
}

int WrkrPutScanName(ID id, const char *value)
{
	INSTANCE(id);
	return put_scan_name(in, value);
}

/* the ISIS dialog choosing the scanner: the virtual scanner is the only one */
int WrkrSetScanName(ID id)
{
	INSTANCE(id);
	return put_scan_name(in, driver);
}

int WrkrLoadPipe(ID id)
{
	INSTANCE(id);
	DesignRunProc design_run = in->design_run;
	if (design_run == NULL && find(in->workspace, 2) != NULL)
		design_run = objects[in->workspace].design_run;
	last = in;
	if (design_run != NULL && design_run(in->id))
		return 0;
	if (in->name[0] == 0)
		return fail(E_DRIVER, "no scanner is selected");
	if (strcasecmp(in->name, driver) != 0 && strcasecmp(in->name, model) != 0)
		return fail(E_DRIVER, "no ISIS driver for the scanner \"%s\"", in->name);
	set_defaults(in);
	in->sheets = in->ahead = in->list_index = 0;
	in->loaded = 1;
	trace(in, "driver %s loaded: %s", driver, model);
	return 0;
}

int WrkrSettingsDialog(ID id, int window, int options)
{
	INSTANCE(id);
	LOADED(in);
	trace(in, "setup (options %#x): the virtual scanner has no dialog", options);
	return 0;
}

int WrkrPutScanSetting(ID id, int value)
{
	INSTANCE(id);
	if (value < 0 || value > ADVANCEDTAG)
		return fail(E_SETTING, "no scan setting %d", value);
	in->setting = value;
	in->list_index = 0;
	return 0;
}

int WrkrPutAdvanced(ID id, int value)
{
	INSTANCE(id);
	in->advanced = value;
	in->list_index = 0;
	return 0;
}

#define CURRENT(id) INSTANCE(id); int s, rc = current(in, &s); if (rc != 0) return rc
#define SETTING(id) CURRENT(id); const struct setting *d = &settings[s]
#define TYPE(types, what) if (!((types) >> d->type & 1)) return fail(E_SETTING, "%s is no %s", d->name, what)
#define LONGS (1 << RANGE_LONG | 1 << LIST_LONG | 1 << LONG)

int WrkrGetScanChoiceType(ID id, int *value)
{
	SETTING(id);
	*value = d->type;
	return 0;
}

int WrkrGetSettingSupported(ID id, BOOL *value)
{
	int s;
	INSTANCE(id);
	LOADED(in);
	*value = current(in, &s) == 0;
	return 0;
}

int WrkrGetScanSettingLong(ID id, int *value)
{
	SETTING(id);
	TYPE(LONGS, "number");
	*value = s == SCANAHEADPAGES ? in->ahead : in->value[s];
	return 0;
}

int WrkrPutScanSettingLong(ID id, int value)
{
	CURRENT(id);
	return put_long(in, s, value);
}

int WrkrGetScanSettingAscii(ID id, char **value)
{
	SETTING(id);
	TYPE(1 << LIST_STRING, "text");
	return text_out(in, value, d->strings[in->value[s]]);
}

int WrkrPutScanSettingAscii(ID id, const char *value)
{
	CURRENT(id);
	return put_string(in, s, value != NULL ? value : "");
}

int WrkrGetScanChoiceMin(ID id, int *value)
{
	SETTING(id);
	TYPE(1 << RANGE_LONG, "range of numbers");
	*value = d->min;
	return 0;
}

int WrkrGetScanChoiceMax(ID id, int *value)
{
	SETTING(id);
	TYPE(1 << RANGE_LONG, "range of numbers");
	*value = d->max;
	return 0;
}

int WrkrGetScanNumChoices(ID id, int *value)
{
	SETTING(id);
	TYPE(1 << LIST_LONG | 1 << LIST_STRING | 1 << LIST_RATIONAL, "list");
	*value = d->count;
	return 0;
}

int WrkrSetListIndex(ID id, int value)
{
	SETTING(id);
	TYPE(1 << LIST_LONG | 1 << LIST_STRING | 1 << LIST_RATIONAL, "list");
	if (value < 0 || value >= d->count)
		return fail(E_RANGE, "%s has no item %d", d->name, value);
	in->list_index = value;
	return 0;
}

int WrkrGetScanChoiceAscii(ID id, char **value)
{
	SETTING(id);
	TYPE(1 << LIST_STRING, "list of text");
	return text_out(in, value, d->strings[in->list_index]);
}

int WrkrGetScanChoiceLong(ID id, int *value)
{
	SETTING(id);
	TYPE(1 << LIST_LONG, "list of numbers");
	*value = d->longs[in->list_index];
	return 0;
}

int WrkrGetScanChoiceRational(ID id, int *num, int *den)
{
	SETTING(id);
	return fail(E_SETTING, "%s is no list of rationals", d->name);
}

int WrkrGetRational(ID id, int *num, int *den)
{
	SETTING(id);
	TYPE(1 << RANGE_RATIONAL, "rational");
	*num = in->num[s];
	*den = in->den[s];
	return 0;
}

int WrkrPutRational(ID id, int num, int den)
{
	CURRENT(id);
	return put_rational(in, s, num, den);
}

int WrkrGetRationalStep(ID id, int *num, int *den)
{
	SETTING(id);
	TYPE(1 << RANGE_RATIONAL, "range of rationals");
	*num = 1;
	*den = 100;
	return 0;
}

int WrkrGetRangeMinimumRational(ID id, int *num, int *den)
{
	SETTING(id);
	TYPE(1 << RANGE_RATIONAL, "range of rationals");
	reduced(d->min, 100, num, den);
	return 0;
}

int WrkrGetRangeMaximumRational(ID id, int *num, int *den)
{
	SETTING(id);
	TYPE(1 << RANGE_RATIONAL, "range of rationals");
	reduced(d->max, 100, num, den);
	return 0;
}

int WrkrGetScanSettingLongDefault(ID id, int *value, int index)
{
	SETTING(id);
	TYPE(LONGS, "number");
	if (index != 0)
		return fail(E_RANGE, "%s has one default", d->name);
	*value = d->def;
	return 0;
}

int WrkrGetScanSettingAsciiDefault(ID id, char **value)
{
	SETTING(id);
	TYPE(1 << LIST_STRING, "text");
	return text_out(in, value, d->strings[d->def]);
}

int WrkrGetRationalDefault(ID id, int *num, int *den, int index)
{
	SETTING(id);
	TYPE(1 << RANGE_RATIONAL, "rational");
	if (index != 0)
		return fail(E_RANGE, "%s has one default", d->name);
	reduced(d->def, 100, num, den);
	return 0;
}

/* settings files: [virtual], then one Name=value line a setting */
int WrkrSaveSettings(ID id, const char *file)
{
	FILE *f;
	int s;
	INSTANCE(id);
	LOADED(in);
	if (file == NULL || (f = fopen(file, "w")) == NULL)
		return fail(E_CONFIG, "cannot write %s", file != NULL ? file : "");
	fprintf(f, "[%s]\n", driver);
	for (s = 0; s < SETTINGS; s++)
		if (s == ADVANCEDTAG || s == SCANAHEADPAGES)
			continue;
		else if (settings[s].type == LIST_STRING)
			fprintf(f, "%s=%s\n", settings[s].name, settings[s].strings[in->value[s]]);
		else if (settings[s].type == RANGE_RATIONAL)
			fprintf(f, "%s=%d/%d\n", settings[s].name, in->num[s], in->den[s]);
		else
			fprintf(f, "%s=%d\n", settings[s].name, in->value[s]);
	if (fclose(f) != 0)
		return fail(E_CONFIG, "cannot write %s", file);
	trace(in, "settings saved to %s", file);
	return 0;
}

int WrkrLoadSettings(ID id, const char *file)
{
	char line[PATH], why[PATH], *value, *end;
	int values[SETTINGS], nums[SETTINGS], dens[SETTINGS], s, rc = 0, n = 0, num, den;
	long number;
	FILE *f;
	INSTANCE(id);
	LOADED(in);
	if (file == NULL || (f = fopen(file, "r")) == NULL)
		return fail(E_CONFIG, "cannot read %s", file != NULL ? file : "");
	memcpy(values, in->value, sizeof(values));
	memcpy(nums, in->num, sizeof(nums));
	memcpy(dens, in->den, sizeof(dens));
	snprintf(why, PATH, "[%s]", driver);
	while (rc == 0 && fgets(line, sizeof(line), f) != NULL)
	{
		line[strcspn(line, "\r\n")] = 0;
		if (n++ == 0)
		{
			if (strcasecmp(line, why) != 0)
				rc = fail(E_SETTING, "no settings of the %s driver", driver);
			continue;
		}
		if (line[0] == 0)
			continue;
		if ((value = strchr(line, '=')) == NULL)
		{
			rc = fail(E_SETTING, "no setting");
			continue;
		}
		*value++ = 0;
		for (s = 0; s < SETTINGS && (s == ADVANCEDTAG || s == SCANAHEADPAGES || strcasecmp(settings[s].name, line) != 0); s++)
			;
		number = strtol(value, &end, 10);
		if (s == SETTINGS)
			rc = fail(E_SETTING, "the scanner has no setting %s", line);
		else if (settings[s].type == LIST_STRING)
			rc = put_string(in, s, value);
		else if (settings[s].type == RANGE_RATIONAL)
			rc = sscanf(value, "%d/%d", &num, &den) == 2 ? put_rational(in, s, num, den) : fail(E_SETTING, "%s is no rational", value);
		else
			rc = *value != 0 && *end == 0 ? put_long(in, s, (int)number) : fail(E_SETTING, "%s is no number", value);
	}
	fclose(f);
	if (rc == 0 && n == 0)
		rc = fail(E_SETTING, "the file is empty");
	if (rc == 0)
	{
		trace(in, "settings loaded from %s", file);
		return 0;
	}
	memcpy(in->value, values, sizeof(values));
	memcpy(in->num, nums, sizeof(nums));
	memcpy(in->den, dens, sizeof(dens));
	snprintf(why, PATH, "%s", error_text);
	return fail(E_CONFIG, "%s line %d: %s", file, n, why);
}

int WrkrScanBatch(ID id)
{
	INSTANCE(id);
	return scan(in, 1);
}

int WrkrScanSingle(ID id)
{
	INSTANCE(id);
	return scan(in, 0);
}

int WrkrCancel(ID id, BOOL immediate)
{
	INSTANCE(id);
	if (in->scanning)
		in->cancel = immediate ? 2 : 1;
	return 0;
}

int WrkrClearScanAheadPages(ID id, int *value)
{
	INSTANCE(id);
	*value = in->ahead;
	in->ahead = 0;
	return 0;
}

#define DIB(in) if ((in)->dib == NULL) return fail(E_NO_DIB, "no page has been scanned to a DIB")

int WrkrGethDib(ID id, HDIB *value)
{
	INSTANCE(id);
	DIB(in);
	*value = (HDIB)(intptr_t)in->dib;
	return 0;
}

int WrkrGetIWidth(ID id, int *value)
{
	INSTANCE(id);
	DIB(in);
	*value = in->dib_width;
	return 0;
}

int WrkrGetIHeight(ID id, int *value)
{
	INSTANCE(id);
	DIB(in);
	*value = in->dib_height;
	return 0;
}

int WrkrGetScanErrorString(ID id, char **value)
{
	return text_out(id >= 1 && id <= OBJECTS && objects[id].kind == 1 ? &objects[id] : NULL, value, error_text);
}

/* ---- licensing: no key is valid; the worker runs unlicensed in the evaluation mode set ---- */

int WrkrGetEvalMode(ID id)
{
	struct object *in = find(id, 1);
	return in != NULL ? in->eval_mode : 0;
}

int WrkrSetEvalMode(ID id, int mode)
{
	INSTANCE(id);
	in->eval_mode = mode;
	return 0;
}

#if ISIS_VERSION == 2
BOOL WrkrIntegratorKey(ID id, int key1, int key2, int key3, int key4)
{
	fail(E_LICENSE, "the integrator key is not valid");
	return 0;
}

int SetLicensedURL(const char *url)
{
	return fail(E_LICENSE, "the web key is not valid");
}

int UnlockControl(int key1, int key2, int key3, int key4)
{
	return fail(E_LICENSE, "the unlock key is not valid");
}
#else
int WrkrIntegratorKey(ID id, int key1, int key2, int key3, int key4)
{
	return fail(E_LICENSE, "the integrator key is not valid");
}

int WrkrUnlockWeb(ID id, const char *key)
{
	return fail(E_LICENSE, "the web key is not valid");
}

/* ---- IsisXpress 3 only ---- */

int WrkrWorkspaceInit(intptr_t *workspace, const char *component)
{
	struct object *ws = new_object(2);
	*workspace = ws != NULL ? ws->id : 0;
	return ws != NULL ? 0 : fail(E_MEMORY, "more than %d IsisXpress objects", OBJECTS);
}

int WrkrWorkspaceDestroy(intptr_t workspace)
{
	struct object *ws = find(workspace, 2);
	if (ws == NULL)
		return fail(E_SEQUENCE, "no workspace %d", (int)workspace);
	ws->kind = 0;
	last = NULL;
	return 0;
}

/* the installed drivers and their scanners, one a call; none when the list is through */
static int next_driver(struct object *in, const char **name, const char **scanner)
{
	*name = in->drivers == 0 ? driver : NULL;
	*scanner = in->drivers++ == 0 ? model : NULL;
	return 0;
}

int WrkrGetFirstDriverAndScanner(ID id, const char **name, const char **scanner)
{
	INSTANCE(id);
	in->drivers = 0;
	return next_driver(in, name, scanner);
}

int WrkrGetNextDriverAndScanner(ID id, const char **name, const char **scanner)
{
	INSTANCE(id);
	return next_driver(in, name, scanner);
}

/* the DIB as a bitmap of libgdiplus (32 bits RGB), which the worker frees with the DIB */
int WrkrGetHBitmap(ID id, void **bitmap)
{
	int i, j, rgb[3], rc;
	unsigned char *p;
	INSTANCE(id);
	DIB(in);
	if ((rc = load_gdiplus()) != 0)
		return rc;
	if (in->hbitmap == NULL)
	{
		if ((in->hbitmap_bits = malloc((size_t)in->dib_width * in->dib_height * 4)) == NULL)
			return fail(E_MEMORY, "no memory for a bitmap of %d x %d pixels", in->dib_width, in->dib_height);
		for (j = 0; j < in->dib_height; j++)
			for (i = 0; i < in->dib_width; i++)
			{
				pixel(dib_row(in, j), in->dib_bits, i, rgb);
				p = in->hbitmap_bits + 4 * ((size_t)j * in->dib_width + i);
				p[0] = (unsigned char)rgb[2], p[1] = (unsigned char)rgb[1], p[2] = (unsigned char)rgb[0], p[3] = 255;
			}
		if (gdip.FromScan0(in->dib_width, in->dib_height, 4 * in->dib_width, 0x22009, in->hbitmap_bits, &in->hbitmap) != 0)
			return fail(E_MEMORY, "no bitmap of %d x %d pixels", in->dib_width, in->dib_height);
	}
	*bitmap = in->hbitmap;
	return 0;
}

int WrkrGethDibXResolutionPels(ID id, int *value)
{
	INSTANCE(id);
	DIB(in);
	*value = in->dib_xpels;
	return 0;
}

int WrkrGethDibYResolutionPels(ID id, int *value)
{
	INSTANCE(id);
	DIB(in);
	*value = in->dib_ypels;
	return 0;
}

int WrkrGethDibBitDepth(ID id, int *value)
{
	INSTANCE(id);
	DIB(in);
	*value = in->dib_bits;
	return 0;
}

/* the debug log, in UTF-16 */
int WrkrGetDebugLogFile(ID id, uint16_t **path)
{
	INSTANCE(id);
	*path = in->log_path16;
	return 0;
}

int WrkrSetDebugLogFile(ID id, const uint16_t *path)
{
	char utf8[PATH];
	INSTANCE(id);
	if (path == NULL || utf16_length(path) >= PATH / 4)
		return fail(E_TOO_LONG, "the debug log file name is longer than %d characters", PATH / 4 - 1);
	utf16_to_utf8(path, utf8, PATH);
	set_log_path(in, utf8);
	return 0;
}
#endif

/* WorkerCleanUp: the library may be unloaded when no instance or workspace is left */
BOOL WorkerCanDestroy(void)
{
	int id;
	for (id = 1; id <= OBJECTS; id++)
		if (objects[id].kind != 0)
			return 0;
	return 1;
}
