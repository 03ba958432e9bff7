/*
 * Stand-in for the Windows gdi32.dll and user32.dll entry points that Zaplati.Pechat.Win32GDI
 * declares (CreateFontIndirect, DeleteObject, GetTextMetrics, SelectObject, GetDeviceCaps,
 * DrawText, SendMessage with EM_FORMATRANGE). Mono reaches this library through the <dllmap>
 * lines of Zaplati.exe.config (gdi32.dll and user32.dll -> libzpgdi32.so).
 *
 * Under Mono, Graphics.GetHdc() hands out libgdiplus' own GpGraphics pointer as the HDC, so the
 * drawing is done with libgdiplus' flat API on that graphics, in device pixels (GDI's MM_TEXT):
 * fonts are made from the LOGFONT, text is measured and drawn with GdipMeasureString and
 * GdipDrawString. EM_FORMATRANGE reads the text and font of the rich text box through the Mono
 * runtime (Control.FromHandle), lays the character range out line by line inside the rectangle
 * of the FORMATRANGE (twips), draws it when wParam is not 0, and returns the index of the first
 * character that did not fit, as the rich edit control does.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <math.h>
#include <pthread.h>
#include <stddef.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t WCHAR;

typedef struct { int32_t Left, Top, Right, Bottom; } RECT;

typedef struct {
	int32_t lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight;
	uint8_t lfItalic, lfUnderline, lfStrikeOut, lfCharSet;
	uint8_t lfOutPrecision, lfClipPrecision, lfQuality, lfPitchAndFamily;
	char lfFaceName[64]; /* 32 chars: bytes (Ansi) or UTF-16 (Unicode) */
} LOGFONT;

typedef struct {
	int32_t tmHeight, tmAscent, tmDescent, tmInternalLeading, tmExternalLeading;
	int32_t tmAveCharWidth, tmMaxCharWidth, tmWeight, tmOverhang;
	int32_t tmDigitizedAspectX, tmDigitizedAspectY;
	WCHAR tmFirstChar, tmLastChar, tmDefaultChar, tmBreakChar;
	uint8_t tmItalic, tmUnderlined, tmStruckOut, tmPitchAndFamily, tmCharSet;
} TEXTMETRIC;

typedef struct { int32_t cpMin, cpMax; } CHARRANGE;

typedef struct {
	void *hdc, *hdcTarget;
	RECT rc, rcPage;
	CHARRANGE chrg;
} FORMATRANGE;

typedef struct { float X, Y, Width, Height; } RectF;

#define LOGPIXELSX 88
#define LOGPIXELSY 90
#define EM_FORMATRANGE (0x400 + 57)
#define DT_CENTER 1
#define DT_RIGHT 2
#define DT_VCENTER 4
#define DT_BOTTOM 8
#define DT_WORDBREAK 16
#define DT_SINGLELINE 32
#define DT_NOCLIP 256

enum { UnitPixel = 2, UnitPoint = 3 };
enum { StringFormatFlagsNoWrap = 0x1000, StringFormatFlagsNoClip = 0x4000 };

/* ---- libgdiplus flat API, looked up at first use ---- */
static struct {
	int (*GetDpiX)(void *, float *);
	int (*GetDpiY)(void *, float *);
	int (*GetPageUnit)(void *, int *);
	int (*SetPageUnit)(void *, int);
	int (*GetPageScale)(void *, float *);
	int (*SetPageScale)(void *, float);
	int (*SaveGraphics)(void *, unsigned int *);
	int (*RestoreGraphics)(void *, unsigned int);
	int (*ResetWorldTransform)(void *);
	int (*ScaleWorldTransform)(void *, float, float, int);
	int (*CreateFontFamilyFromName)(const WCHAR *, void *, void **);
	int (*GetGenericFontFamilyMonospace)(void **);
	int (*GetGenericFontFamilySansSerif)(void **);
	int (*DeleteFontFamily)(void *);
	int (*CreateFont)(void *, float, int, int, void **);
	int (*DeleteFont)(void *);
	int (*GetFamily)(void *, void **);
	int (*GetFontStyle)(void *, int *);
	int (*GetFontSize)(void *, float *);
	int (*GetFontUnit)(void *, int *);
	int (*GetEmHeight)(void *, int, uint16_t *);
	int (*GetCellAscent)(void *, int, uint16_t *);
	int (*GetCellDescent)(void *, int, uint16_t *);
	int (*GetLineSpacing)(void *, int, uint16_t *);
	int (*MeasureString)(void *, const WCHAR *, int, void *, const RectF *, void *, RectF *, int *, int *);
	int (*DrawString)(void *, const WCHAR *, int, void *, const RectF *, void *, void *);
	int (*CreateSolidFill)(uint32_t, void **);
	int (*DeleteBrush)(void *);
	int (*StringFormatGetGenericTypographic)(void **);
	int (*CloneStringFormat)(void *, void **);
	int (*SetStringFormatFlags)(void *, int);
	int (*SetStringFormatAlign)(void *, int);
	int (*SetStringFormatLineAlign)(void *, int);
	int (*DeleteStringFormat)(void *);
	int (*GetDC)(void *, void **);
	int (*ReleaseDC)(void *, void *);
} gp;

static pthread_once_t gp_once = PTHREAD_ONCE_INIT;
static int gp_ok;

#define GP(name) (*(void **)&gp.name = dlsym(lib, "Gdip" #name)) == NULL

static void gp_load(void)
{
	void *lib = dlopen("libgdiplus.so.0", RTLD_LAZY);
	if (lib == NULL)
		lib = dlopen("libgdiplus.so", RTLD_LAZY);
	if (lib == NULL)
		return;
	if (GP(GetDpiX) || GP(GetDpiY) || GP(GetPageUnit) || GP(SetPageUnit) || GP(GetPageScale)
	    || GP(SetPageScale) || GP(SaveGraphics) || GP(RestoreGraphics) || GP(ResetWorldTransform)
	    || GP(ScaleWorldTransform) || GP(CreateFontFamilyFromName)
	    || GP(GetGenericFontFamilyMonospace) || GP(GetGenericFontFamilySansSerif)
	    || GP(DeleteFontFamily) || GP(CreateFont) || GP(DeleteFont) || GP(GetFamily)
	    || GP(GetFontStyle) || GP(GetFontSize) || GP(GetFontUnit)
	    || GP(GetEmHeight) || GP(GetCellAscent) || GP(GetCellDescent) || GP(GetLineSpacing)
	    || GP(MeasureString) || GP(DrawString) || GP(CreateSolidFill) || GP(DeleteBrush)
	    || GP(StringFormatGetGenericTypographic) || GP(CloneStringFormat)
	    || GP(SetStringFormatFlags) || GP(SetStringFormatAlign) || GP(SetStringFormatLineAlign)
	    || GP(DeleteStringFormat) || GP(GetDC) || GP(ReleaseDC))
		return;
	gp_ok = 1;
}

static int gdiplus(void)
{
	pthread_once(&gp_once, gp_load);
	return gp_ok;
}

/* libgdiplus refuses to work on a graphics whose DC is taken out (Graphics.GetHdc); the DC is
 * given back for the time of one call and taken again after it. */
static int dc_open(void *hdc)
{
	return gp.ReleaseDC(hdc, hdc) == 0;
}

static void dc_close(void *hdc, int was_out)
{
	void *again = NULL;
	if (was_out)
		gp.GetDC(hdc, &again);
}

/* ---- GDI objects: fonts ---- */
#define FONT_MAGIC 0x5a50464eu /* "ZPFN" */

typedef struct zpfont {
	uint32_t magic;
	LOGFONT lf;
	WCHAR face[33];
} zpfont;

/* the font selected into each device context */
typedef struct dcfont {
	void *hdc;
	zpfont *font;
	struct dcfont *next;
} dcfont;

static pthread_mutex_t dc_lock = PTHREAD_MUTEX_INITIALIZER;
static dcfont *dc_list;
static zpfont stock_font = { FONT_MAGIC, { -16, 0, 0, 0, 400, 0, 0, 0, 0, 0, 0, 0, 0x31, "" }, { 0 } };

static int is_font(void *h)
{
	return h != NULL && ((zpfont *)h)->magic == FONT_MAGIC;
}

static zpfont *selected_font(void *hdc)
{
	zpfont *f = &stock_font;
	pthread_mutex_lock(&dc_lock);
	for (dcfont *d = dc_list; d != NULL; d = d->next)
		if (d->hdc == hdc) {
			f = d->font;
			break;
		}
	pthread_mutex_unlock(&dc_lock);
	return f;
}

/* UTF-8 (or Latin bytes) to UTF-16; returns the number of units written */
static int utf8_to_utf16(const char *s, int maxbytes, WCHAR *out, int maxout)
{
	int n = 0;
	const unsigned char *p = (const unsigned char *)s;
	const unsigned char *end = maxbytes < 0 ? NULL : p + maxbytes;
	while ((end == NULL || p < end) && *p && n < maxout) {
		uint32_t c = *p++;
		int more = 0;
		if (c >= 0xf0) { c &= 0x07; more = 3; }
		else if (c >= 0xe0) { c &= 0x0f; more = 2; }
		else if (c >= 0xc0) { c &= 0x1f; more = 1; }
		while (more-- > 0 && (*p & 0xc0) == 0x80)
			c = (c << 6) | (*p++ & 0x3f);
		if (c >= 0x10000 && n + 1 < maxout) {
			c -= 0x10000;
			out[n++] = (WCHAR)(0xd800 | (c >> 10));
			out[n++] = (WCHAR)(0xdc00 | (c & 0x3ff));
		} else
			out[n++] = (WCHAR)c;
	}
	return n;
}

/* The face name comes as bytes (Ansi marshaling, Mono's default for CharSet.Auto off Windows) or
 * as UTF-16 (a second byte of 0 after a non-zero first byte). */
static void face_from_logfont(const LOGFONT *lf, WCHAR *face)
{
	const unsigned char *b = (const unsigned char *)lf->lfFaceName;
	int n = 0;
	if (b[0] != 0 && b[1] == 0) {
		const WCHAR *w = (const WCHAR *)lf->lfFaceName;
		while (n < 31 && w[n] != 0) {
			face[n] = w[n];
			n++;
		}
	} else {
		char tmp[33];
		memcpy(tmp, lf->lfFaceName, 32);
		tmp[32] = 0;
		n = utf8_to_utf16(tmp, 32, face, 32);
	}
	face[n] = 0;
}

static int font_style(const LOGFONT *lf)
{
	return (lf->lfWeight >= 600 ? 1 : 0) | (lf->lfItalic ? 2 : 0) | (lf->lfUnderline ? 4 : 0)
		| (lf->lfStrikeOut ? 8 : 0);
}

static void *font_family(const zpfont *f)
{
	void *fam = NULL;
	if (f->face[0] != 0 && gp.CreateFontFamilyFromName(f->face, NULL, &fam) == 0)
		return fam;
	/* FIXED_PITCH or FF_MODERN ask for a monospaced face */
	if ((f->lf.lfPitchAndFamily & 3) == 1 || (f->lf.lfPitchAndFamily & 0xf0) == 0x30
	    || f->face[0] == 'C')
		gp.GetGenericFontFamilyMonospace(&fam);
	else
		gp.GetGenericFontFamilySansSerif(&fam);
	return fam;
}

/* a GDI+ font in pixels for the logical font (lfWidth aside); em, ascent, descent and the gap
 * between lines are given back in pixels */
static void *make_gpfont(void *g, const zpfont *f, float *em_px, float *ascent, float *descent,
			 float *gap)
{
	void *fam = font_family(f);
	void *font = NULL;
	int style = font_style(&f->lf);
	uint16_t emh = 2048, asc = 1854, dsc = 434, ls = 2355;
	if (fam != NULL) {
		gp.GetEmHeight(fam, style, &emh);
		gp.GetCellAscent(fam, style, &asc);
		gp.GetCellDescent(fam, style, &dsc);
		gp.GetLineSpacing(fam, style, &ls);
	}
	if (emh == 0)
		emh = 2048;
	float em;
	if (f->lf.lfHeight < 0)
		em = (float)-f->lf.lfHeight;
	else if (f->lf.lfHeight > 0)
		em = (float)f->lf.lfHeight * emh / (float)(asc + dsc);
	else {
		float dpi = 96;
		if (g != NULL)
			gp.GetDpiY(g, &dpi);
		em = 12.0f * dpi / 72.0f;
	}
	if (fam != NULL) {
		gp.CreateFont(fam, em, style, UnitPixel, &font);
		gp.DeleteFontFamily(fam);
	}
	*em_px = em;
	*ascent = em * asc / emh;
	*descent = em * dsc / emh;
	*gap = ls > asc + dsc ? em * (ls - asc - dsc) / emh : 0;
	return font;
}

/* graphics switched to device pixels with no world transform; returns the saved state */
static unsigned int device_units(void *g, int *unit, float *scale)
{
	unsigned int state = 0;
	gp.SaveGraphics(g, &state);
	gp.GetPageUnit(g, unit);
	gp.GetPageScale(g, scale);
	gp.ResetWorldTransform(g);
	gp.SetPageUnit(g, UnitPixel);
	gp.SetPageScale(g, 1.0f);
	return state;
}

static void restore_units(void *g, unsigned int state, int unit, float scale)
{
	gp.SetPageUnit(g, unit);
	gp.SetPageScale(g, scale);
	gp.RestoreGraphics(g, state);
}

static float text_width(void *g, void *font, void *fmt, const WCHAR *s, int len)
{
	RectF layout = { 0, 0, 1e6f, 1e6f }, box = { 0, 0, 0, 0 };
	if (len <= 0)
		return 0;
	gp.MeasureString(g, s, len, font, &layout, fmt, &box, NULL, NULL);
	return box.Width;
}

static void *typographic(int flags)
{
	void *generic = NULL, *fmt = NULL;
	gp.StringFormatGetGenericTypographic(&generic);
	gp.CloneStringFormat(generic, &fmt);
	gp.SetStringFormatFlags(fmt, flags);
	return fmt;
}

/* ---- gdi32.dll ---- */

void *CreateFontIndirect(const LOGFONT *lf)
{
	if (lf == NULL)
		return NULL;
	zpfont *f = calloc(1, sizeof(zpfont));
	if (f == NULL)
		return NULL;
	f->magic = FONT_MAGIC;
	memcpy(&f->lf, lf, offsetof(LOGFONT, lfFaceName) + 32);
	face_from_logfont(lf, f->face);
	return f;
}
void *CreateFontIndirectA(const LOGFONT *lf) { return CreateFontIndirect(lf); }
void *CreateFontIndirectW(const LOGFONT *lf) { return CreateFontIndirect(lf); }

int DeleteObject(void *h)
{
	if (!is_font(h))
		return 0;
	if (h == &stock_font)
		return 1;
	pthread_mutex_lock(&dc_lock);
	dcfont **pp = &dc_list;
	while (*pp != NULL) {
		if ((*pp)->font == h) {
			dcfont *d = *pp;
			*pp = d->next;
			free(d);
		} else
			pp = &(*pp)->next;
	}
	pthread_mutex_unlock(&dc_lock);
	((zpfont *)h)->magic = 0;
	free(h);
	return 1;
}

void *SelectObject(void *hdc, void *obj)
{
	if (hdc == NULL || !is_font(obj))
		return NULL;
	zpfont *old = &stock_font;
	pthread_mutex_lock(&dc_lock);
	dcfont **pp = &dc_list;
	while (*pp != NULL && (*pp)->hdc != hdc)
		pp = &(*pp)->next;
	dcfont *d = *pp;
	if (obj == &stock_font) {
		/* back to the device context's own font: nothing to remember */
		if (d != NULL) {
			old = d->font;
			*pp = d->next;
			free(d);
		}
		pthread_mutex_unlock(&dc_lock);
		return old;
	}
	if (d == NULL) {
		d = calloc(1, sizeof(dcfont));
		if (d == NULL) {
			pthread_mutex_unlock(&dc_lock);
			return NULL;
		}
		d->hdc = hdc;
		d->next = dc_list;
		dc_list = d;
	} else
		old = d->font;
	d->font = obj;
	pthread_mutex_unlock(&dc_lock);
	return old;
}

int GetDeviceCaps(void *hdc, int index)
{
	float dpi = 0;
	if (hdc == NULL || !gdiplus())
		return 0;
	int out = dc_open(hdc);
	if (index == LOGPIXELSX)
		gp.GetDpiX(hdc, &dpi);
	else if (index == LOGPIXELSY)
		gp.GetDpiY(hdc, &dpi);
	dc_close(hdc, out);
	return (int)lroundf(dpi);
}

int GetTextMetrics(void *hdc, TEXTMETRIC *tm)
{
	if (hdc == NULL || tm == NULL || !gdiplus())
		return 0;
	zpfont *f = selected_font(hdc);
	float em, asc, dsc, gap;
	int out = dc_open(hdc);
	void *font = make_gpfont(hdc, f, &em, &asc, &dsc, &gap);
	if (font == NULL) {
		dc_close(hdc, out);
		return 0;
	}
	int unit;
	float scale;
	unsigned int state = device_units(hdc, &unit, &scale);
	void *fmt = typographic(StringFormatFlagsNoWrap);
	static const WCHAR alphabet[] = { 'a','b','c','d','e','f','g','h','i','j','k','l','m','n','o',
		'p','q','r','s','t','u','v','w','x','y','z','A','B','C','D','E','F','G','H','I','J','K',
		'L','M','N','O','P','Q','R','S','T','U','V','W','X','Y','Z' };
	static const WCHAR wide[] = { 'W' };
	float avg = text_width(hdc, font, fmt, alphabet, 52) / 52.0f;
	float maxw = text_width(hdc, font, fmt, wide, 1);
	gp.DeleteStringFormat(fmt);
	restore_units(hdc, state, unit, scale);
	gp.DeleteFont(font);
	dc_close(hdc, out);

	memset(tm, 0, sizeof(TEXTMETRIC));
	tm->tmAscent = (int)lroundf(asc);
	tm->tmDescent = (int)lroundf(dsc);
	tm->tmHeight = tm->tmAscent + tm->tmDescent;
	tm->tmInternalLeading = tm->tmHeight - (int)lroundf(em);
	if (tm->tmInternalLeading < 0)
		tm->tmInternalLeading = 0;
	tm->tmExternalLeading = (int)lroundf(gap);
	/* a font made with lfWidth has that average width */
	tm->tmAveCharWidth = f->lf.lfWidth > 0 ? f->lf.lfWidth : (int)lroundf(avg);
	tm->tmMaxCharWidth = f->lf.lfWidth > 0 && avg > 0 ? (int)lroundf(maxw * f->lf.lfWidth / avg)
		: (int)lroundf(maxw);
	tm->tmWeight = f->lf.lfWeight != 0 ? f->lf.lfWeight : 400;
	tm->tmDigitizedAspectX = GetDeviceCaps(hdc, LOGPIXELSX);
	tm->tmDigitizedAspectY = GetDeviceCaps(hdc, LOGPIXELSY);
	tm->tmFirstChar = 0x20;
	tm->tmLastChar = 0xfffc;
	tm->tmDefaultChar = '?';
	tm->tmBreakChar = ' ';
	tm->tmItalic = f->lf.lfItalic;
	tm->tmUnderlined = f->lf.lfUnderline;
	tm->tmStruckOut = f->lf.lfStrikeOut;
	tm->tmPitchAndFamily = f->lf.lfPitchAndFamily;
	tm->tmCharSet = f->lf.lfCharSet;
	return 1;
}
int GetTextMetricsA(void *hdc, TEXTMETRIC *tm) { return GetTextMetrics(hdc, tm); }
int GetTextMetricsW(void *hdc, TEXTMETRIC *tm) { return GetTextMetrics(hdc, tm); }

/* ---- user32.dll ---- */

static int draw_text16(void *hdc, const WCHAR *s, int len, const RECT *rc, int format)
{
	zpfont *f = selected_font(hdc);
	float em, asc, dsc, gap;
	int out = dc_open(hdc);
	void *font = make_gpfont(hdc, f, &em, &asc, &dsc, &gap);
	if (font == NULL) {
		dc_close(hdc, out);
		return 0;
	}
	int unit;
	float scale;
	unsigned int state = device_units(hdc, &unit, &scale);
	int flags = 0;
	if (!(format & DT_WORDBREAK) || (format & DT_SINGLELINE))
		flags |= StringFormatFlagsNoWrap;
	if (format & DT_NOCLIP)
		flags |= StringFormatFlagsNoClip;
	void *fmt = typographic(flags);
	gp.SetStringFormatAlign(fmt, (format & DT_RIGHT) ? 2 : (format & DT_CENTER) ? 1 : 0);
	gp.SetStringFormatLineAlign(fmt, (format & DT_BOTTOM) ? 2 : (format & DT_VCENTER) ? 1 : 0);

	/* lfWidth narrows (or widens) the characters: the text is drawn under a horizontal scale */
	float sx = 1.0f;
	if (f->lf.lfWidth > 0) {
		static const WCHAR alphabet[] = { 'a','b','c','d','e','f','g','h','i','j','k','l','m',
			'n','o','p','q','r','s','t','u','v','w','x','y','z','A','B','C','D','E','F','G',
			'H','I','J','K','L','M','N','O','P','Q','R','S','T','U','V','W','X','Y','Z' };
		float avg = text_width(hdc, font, fmt, alphabet, 52) / 52.0f;
		if (avg > 0)
			sx = f->lf.lfWidth / avg;
	}
	RectF box = { rc->Left / sx, (float)rc->Top, (rc->Right - rc->Left) / sx,
		(float)(rc->Bottom - rc->Top) };
	RectF bound = { 0, 0, 0, 0 };
	gp.MeasureString(hdc, s, len, font, &box, fmt, &bound, NULL, NULL);
	/* libgdiplus draws nothing for a layout box on a printer (PostScript) graphics, whose
	 * bounds it holds as empty, so the text is placed at a point worked out from the box */
	gp.SetStringFormatAlign(fmt, 0);
	gp.SetStringFormatLineAlign(fmt, 0);
	if (format & (DT_RIGHT | DT_CENTER))
		box.X += (box.Width - bound.Width) / ((format & DT_RIGHT) ? 1 : 2);
	if (format & (DT_BOTTOM | DT_VCENTER))
		box.Y += (box.Height - bound.Height) / ((format & DT_BOTTOM) ? 1 : 2);
	box.Width = box.Height = 0;
	void *brush = NULL;
	gp.CreateSolidFill(0xff000000u, &brush);
	if (sx == 1.0f)
		gp.DrawString(hdc, s, len, font, &box, fmt, brush);
	else {
		/* libgdiplus narrows the glyphs under a scale but keeps their advances, so each
		 * character is placed by the width of the text before it, measured unscaled */
		void *mfmt = typographic(StringFormatFlagsNoWrap | 0x800 /* MeasureTrailingSpaces */);
		float *x = malloc(sizeof(float) * (len + 1));
		if (x != NULL) {
			for (int i = 0; i < len; i++)
				x[i] = text_width(hdc, font, mfmt, s, i);
			gp.ScaleWorldTransform(hdc, sx, 1.0f, 0);
			for (int i = 0; i < len; i++) {
				RectF one = box;
				one.X = box.X + x[i];
				if (s[i] != ' ')
					gp.DrawString(hdc, s + i, 1, font, &one, fmt, brush);
			}
			free(x);
		}
		gp.DeleteStringFormat(mfmt);
	}
	gp.DeleteBrush(brush);
	gp.DeleteStringFormat(fmt);
	restore_units(hdc, state, unit, scale);
	gp.DeleteFont(font);
	dc_close(hdc, out);
	return (int)ceilf(bound.Height);
}

int DrawText(void *hdc, const char *str, int count, const RECT *rc, int format)
{
	if (hdc == NULL || str == NULL || rc == NULL || !gdiplus())
		return 0;
	int cap = (int)strlen(str) + 1;
	WCHAR *s = malloc(sizeof(WCHAR) * cap);
	if (s == NULL)
		return 0;
	int len = utf8_to_utf16(str, -1, s, cap);
	/* nCount counts the caller's characters; -1 means the whole string */
	if (count >= 0 && count < len)
		len = count;
	int h = draw_text16(hdc, s, len, rc, format);
	free(s);
	return h;
}
int DrawTextA(void *hdc, const char *str, int count, const RECT *rc, int format)
{
	return DrawText(hdc, str, count, rc, format);
}
int DrawTextW(void *hdc, const WCHAR *str, int count, const RECT *rc, int format)
{
	if (hdc == NULL || str == NULL || rc == NULL || !gdiplus())
		return 0;
	int len = 0;
	while (str[len] != 0)
		len++;
	if (count >= 0 && count < len)
		len = count;
	return draw_text16(hdc, str, len, rc, format);
}

/* ---- the rich text box behind a window handle, read through the Mono runtime ---- */
static struct {
	void *(*image_loaded)(const char *);
	void *(*class_from_name)(void *, const char *, const char *);
	void *(*class_get_method_from_name)(void *, const char *, int);
	void *(*runtime_invoke)(void *, void *, void **, void **);
	void *(*object_get_virtual_method)(void *, void *);
	void *(*object_unbox)(void *);
	WCHAR *(*string_chars)(void *);
	int (*string_length)(void *);
} mono;

static pthread_once_t mono_once = PTHREAD_ONCE_INIT;
static int mono_ok;

static void mono_load(void)
{
#define MONO(field, name) (*(void **)&mono.field = dlsym(RTLD_DEFAULT, name)) == NULL
	if (MONO(image_loaded, "mono_image_loaded")
	    || MONO(class_from_name, "mono_class_from_name")
	    || MONO(class_get_method_from_name, "mono_class_get_method_from_name")
	    || MONO(runtime_invoke, "mono_runtime_invoke")
	    || MONO(object_get_virtual_method, "mono_object_get_virtual_method")
	    || MONO(object_unbox, "mono_object_unbox")
	    || MONO(string_chars, "mono_string_chars")
	    || MONO(string_length, "mono_string_length"))
		return;
	mono_ok = 1;
#undef MONO
}

static void *invoke0(void *obj, void *klass, const char *method)
{
	void *exc = NULL;
	void *m = mono.class_get_method_from_name(klass, method, 0);
	if (m == NULL)
		return NULL;
	m = mono.object_get_virtual_method(obj, m);
	void *r = mono.runtime_invoke(m, obj, NULL, &exc);
	return exc != NULL ? NULL : r;
}

/* text (UTF-16, caller frees) and GDI+ font of the control behind hwnd */
static WCHAR *control_text(void *hwnd, int *len, void **gpfont)
{
	pthread_once(&mono_once, mono_load);
	/* SendMessage is called from managed code, so the thread is the runtime's already, in the
	 * application domain of the caller */
	if (!mono_ok)
		return NULL;
	void *swf = mono.image_loaded("System.Windows.Forms");
	void *sd = mono.image_loaded("System.Drawing");
	if (swf == NULL || sd == NULL)
		return NULL;
	void *control = mono.class_from_name(swf, "System.Windows.Forms", "Control");
	void *fontclass = mono.class_from_name(sd, "System.Drawing", "Font");
	if (control == NULL || fontclass == NULL)
		return NULL;
	void *from = mono.class_get_method_from_name(control, "FromHandle", 1);
	void *exc = NULL;
	void *args[1] = { &hwnd };
	void *ctl = from != NULL ? mono.runtime_invoke(from, NULL, args, &exc) : NULL;
	if (ctl == NULL || exc != NULL)
		return NULL;
	void *text = invoke0(ctl, control, "get_Text");
	void *font = invoke0(ctl, control, "get_Font");
	void *native = font != NULL ? invoke0(font, fontclass, "get_NativeObject") : NULL;
	*gpfont = native != NULL ? *(void **)mono.object_unbox(native) : NULL;
	int n = text != NULL ? mono.string_length(text) : 0;
	WCHAR *copy = malloc(sizeof(WCHAR) * (n + 1));
	if (copy == NULL)
		return NULL;
	if (n > 0)
		memcpy(copy, mono.string_chars(text), sizeof(WCHAR) * n);
	copy[n] = 0;
	*len = n;
	return copy;
}

static float twips(int t, float dpi)
{
	return t * dpi / 1440.0f;
}

/* lays out text[from, to) in the rectangle, drawing when render is set; returns where it stopped */
static int format_range(const FORMATRANGE *fr, int render, void *hwnd)
{
	void *g = fr->hdc;
	int len = 0;
	void *font = NULL;
	WCHAR *text = control_text(hwnd, &len, &font);
	if (text == NULL)
		return fr->chrg.cpMin;
	int from = fr->chrg.cpMin < 0 ? 0 : fr->chrg.cpMin;
	int to = fr->chrg.cpMax < 0 || fr->chrg.cpMax > len ? len : fr->chrg.cpMax;
	if (font == NULL || g == NULL || from >= to) {
		free(text);
		return from < to ? from : to;
	}
	int out = dc_open(g);
	float dpix = 96, dpiy = 96;
	gp.GetDpiX(g, &dpix);
	gp.GetDpiY(g, &dpiy);
	int unit;
	float scale;
	unsigned int state = device_units(g, &unit, &scale);
	float left = twips(fr->rc.Left, dpix), top = twips(fr->rc.Top, dpiy);
	float width = twips(fr->rc.Right, dpix) - left, bottom = twips(fr->rc.Bottom, dpiy);
	/* the control's font again, in pixels of this device */
	void *fam = NULL;
	int style = 0, funit = UnitPoint;
	float size = 10;
	gp.GetFamily(font, &fam);
	gp.GetFontStyle(font, &style);
	gp.GetFontSize(font, &size);
	gp.GetFontUnit(font, &funit);
	float em = funit == UnitPoint ? size * dpiy / 72.0f : funit == 4 /* Inch */ ? size * dpiy
		: funit == 5 /* Document */ ? size * dpiy / 300.0f
		: funit == 6 /* Millimeter */ ? size * dpiy / 25.4f : size;
	uint16_t emh = 2048, ls = 2355;
	font = NULL;
	if (fam != NULL) {
		gp.GetEmHeight(fam, style, &emh);
		gp.GetLineSpacing(fam, style, &ls);
		gp.CreateFont(fam, em, style, UnitPixel, &font);
		gp.DeleteFontFamily(fam);
	}
	if (font == NULL) {
		restore_units(g, state, unit, scale);
		dc_close(g, out);
		free(text);
		return from;
	}
	float lineh = emh > 0 ? em * ls / emh : em;
	if (lineh <= 0)
		lineh = 1;
	void *fmt = typographic(StringFormatFlagsNoWrap | StringFormatFlagsNoClip);
	void *brush = NULL;
	if (render)
		gp.CreateSolidFill(0xff000000u, &brush);

	int pos = from;
	float y = top;
	while (pos < to && y + lineh <= bottom + 0.5f) {
		/* a page break (\f) ends the page after the characters before it */
		if (text[pos] == '\f') {
			pos++;
			if (pos < to && text[pos] == '\n')
				pos++;
			break;
		}
		int end = pos;
		while (end < to && text[end] != '\n' && text[end] != '\r' && text[end] != '\f')
			end++;
		/* the longest piece that fits, broken after a space when there is one */
		int fit = end;
		while (fit > pos && text_width(g, font, fmt, text + pos, fit - pos) > width) {
			int brk = fit - 1;
			while (brk > pos && text[brk - 1] != ' ')
				brk--;
			fit = brk > pos ? brk : fit - 1;
		}
		if (fit == pos && end > pos)
			fit = pos + 1;
		if (render && fit > pos) {
			RectF box = { left, y, 0, 0 }; /* a point: see draw_text16 */
			gp.DrawString(g, text + pos, fit - pos, font, &box, fmt, brush);
		}
		y += lineh;
		pos = fit;
		if (pos < to && text[pos] == '\r')
			pos++;
		if (pos < to && text[pos] == '\n' && fit == end)
			pos++;
	}
	if (brush != NULL)
		gp.DeleteBrush(brush);
	gp.DeleteStringFormat(fmt);
	gp.DeleteFont(font);
	restore_units(g, state, unit, scale);
	dc_close(g, out);
	free(text);
	return pos;
}

int SendMessage(void *hwnd, int msg, int wparam, void *lparam)
{
	if (msg != EM_FORMATRANGE)
		return 0;
	/* lParam 0 only frees the control's cached layout, of which this stand-in keeps none */
	if (lparam == NULL || !gdiplus())
		return 0;
	return format_range((const FORMATRANGE *)lparam, wparam != 0, hwnd);
}
int SendMessageA(void *hwnd, int msg, int wparam, void *lparam)
{
	return SendMessage(hwnd, msg, wparam, lparam);
}
int SendMessageW(void *hwnd, int msg, int wparam, void *lparam)
{
	return SendMessage(hwnd, msg, wparam, lparam);
}
