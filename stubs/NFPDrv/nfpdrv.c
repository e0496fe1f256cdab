/*
 * Stand-in for the maker's fiscal printer driver NFPDrv.dll and the printer behind it, neither
 * of which can be had here. Built by gcc into libNFPDrv.so, which Mono loads for
 * DllImport("NFPDrv.dll"). It opens no device and no network connection: it keeps one printer in
 * memory for the life of the process and does the work from what it is given.
 *
 * - What the printer prints is appended to NFPDrv-printout.txt in the working directory.
 * - While ndrv_enable_log(dir) is on, dir/NFPDrv.log gets one line per call and each logged text.
 * - A failing command returns -1 and leaves its reason for ndrv_get_last_error.
 * - It exports only the functions the library calls, and in ndrv_ioctrl only the command ids that
 *   the library sends. Where a reply needs the printer's wire protocol (28, a raw packet) or a
 *   renderer (86/87, a bitmap frame), it answers with a plain stand-in and says so.
 */
#include <ctype.h>
#include <stddef.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include "records.h"

#define PRINTOUT_FILE "NFPDrv-printout.txt"
#define LOG_FILE "NFPDrv.log"
#define NAME "NFPDrv stand-in"
#define VERSION "1.0"
#define WIDTH 40
#define FM_MAX 2000
#define PART_MAX 262143

/* JPKDocRequest.DocTypeEnum bits */
enum { T_RECEIPT = 2, T_RECEIPT_ABORT = 4, T_INVOICE = 8, T_INVOICE_ABORT = 16, T_DAILY = 32, T_NONFISCAL = 64, T_EVENT = 128 };
/* the open document */
enum { D_NONE, D_RECEIPT, D_INVOICE, D_NONFISCAL, D_TAIL };
/* driver error codes */
enum { E_NOINIT = 101, E_NOPORT, E_BUFFER, E_COMMAND };
/* device error codes */
enum { E_OPEN = 10, E_NODOC, E_TOTAL, E_RATE, E_DATE, E_KIND, E_PARAM, E_FILE, E_NODATA, E_FULL };

typedef struct { char *s; size_t n, cap; } sb;

static int inited, port_open, log_on;
static char port_desc[200], log_path[1024];
static int err_dev, err_drv, last_cmd_ok = 1, last_doc_ok = 1, last_trans_ok = 1;
static char err_dev_text[100], err_drv_text[100];

/* the open document and its totals */
static int doc;
static sb cur;
static i64 cur_rate[7], cur_items, cur_cash;
static int cur_payments;
static char cur_ereceipt[101], pending_buyer[17];

/* the printer's counters and settings */
static int rates[7], nrates, totalizers_mode, drawer_open;
static i64 last_rcp[7], last_inv[7], day_rate[7], drawer_cash;
static int receipts, day_receipts, daily_reports;
static int lines_printed, bytes_printed, last_doc_number;
static char currency[4] = "PLN";
static int ereceipt_status, ereceipt_number, ecfg_asked, server_asked;
static ErrorsControl errors_control;
static time_t started;
static int info_kind = -1;

/* goods base: each item name sold, with its rate */
static struct { char name[61]; char rate; } goods[1000];
static int ngoods;

/* fiscal memory */
static struct { int type; char date[11], time[9], text[200]; } fm[FM_MAX];
static int nfm, fm_next, fm_last, fm_by_date;
static char fm_from[11], fm_to[11];
static FMReadRecord fm_pending;

/* protected memory: every printed document, by JPK id */
static struct pmdoc { int type, removed; char *text; } *pm;
static int npm, cap_pm;
static JPKDocRequest jpk_req;

/* e-documents, settings read back as last sent */
static char *edoc_buf;
static int edoc_len, edoc_pos, edoc_found;
static EDocument edoc_req;
static MfHUBSettings mfhub;
static EDocumentVisualization visual;
static EReceiptCfg ecfg[16];
static int necfg;
static ServerInfo servers[16];
static int nservers;
static USBConfig usb;
static SalePossibility sale_req;
static unsigned char *img;
static long img_len;

/* ------------------------------------------------------------------ helpers */

static void sb_add(sb *b, const char *fmt, ...)
{
    va_list ap;
    va_start(ap, fmt);
    int n = vsnprintf(NULL, 0, fmt, ap);
    va_end(ap);
    if (b->n + n + 2 > b->cap) {
        b->cap = (b->n + n + 2) * 2;
        b->s = realloc(b->s, b->cap);
    }
    va_start(ap, fmt);
    vsnprintf(b->s + b->n, n + 1, fmt, ap);
    va_end(ap);
    b->n += n;
    b->s[b->n++] = '\n';
    b->s[b->n] = 0;
}

static void sb_put(sb *b, const char *s, size_t n)
{
    if (b->n + n + 1 > b->cap) {
        b->cap = (b->n + n + 1) * 2;
        b->s = realloc(b->s, b->cap);
    }
    memcpy(b->s + b->n, s, n);
    b->n += n;
    b->s[b->n] = 0;
}

/* the text of a fixed char field, which may fill its array with no terminator */
#define F(f) (int)strnlen((f), sizeof(f)), (f)
#define SET(dst, ...) snprintf((dst), sizeof(dst), __VA_ARGS__)
#define EMPTY(f) (!(f)[0])

static const char *money(i64 v)
{
    static char buf[8][32];
    static int k;
    char *s = buf[k++ & 7];
    i64 a = v < 0 ? -v : v;
    snprintf(s, 32, "%s%lld.%02lld", v < 0 ? "-" : "", (long long)(a / 100), (long long)(a % 100));
    return s;
}

static void now(char *date, char *tm)
{
    time_t t = time(NULL);
    struct tm *l = localtime(&t);
    if (date) strftime(date, 11, "%Y-%m-%d", l);
    if (tm) strftime(tm, 9, "%H:%M:%S", l);
}

static int rate_index(const char *ptu, size_t size)
{
    return size && ptu[0] >= 'A' && ptu[0] <= 'G' && (size < 2 || !ptu[1]) ? ptu[0] - 'A' : -1;
}

/* percent values are in hundredths of a percent: 1000 is 10.00% */
static i64 percent(i64 base, i64 value)
{
    i64 p = base * value;
    return p / 10000 + (p % 10000 >= 5000 ? 1 : 0);
}

static void log_line(const char *fmt, ...)
{
    if (!log_on) return;
    FILE *f = fopen(log_path, "a");
    if (!f) return;
    char d[11], t[9];
    now(d, t);
    fprintf(f, "%s %s ", d, t);
    va_list ap;
    va_start(ap, fmt);
    vfprintf(f, fmt, ap);
    va_end(ap);
    fputc('\n', f);
    fclose(f);
}

static int dev_fail(int code, const char *fmt, ...)
{
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(err_dev_text, sizeof err_dev_text, fmt, ap);
    va_end(ap);
    err_dev = code;
    err_drv = 0;
    err_drv_text[0] = 0;
    return -1;
}

static int drv_fail(int code, const char *text)
{
    err_drv = code;
    SET(err_drv_text, "%s", text);
    err_dev = 0;
    err_dev_text[0] = 0;
    return -1;
}

/* copies a reply into the caller's buffer, never past len */
static int reply(void *data, int len, const void *rec, size_t size)
{
    if (!data || len <= 0) return drv_fail(E_BUFFER, "No buffer for the reply");
    memcpy(data, rec, (size_t)len < size ? (size_t)len : size);
    return 0;
}

/* prints a finished document and keeps it in protected memory */
static void print_doc(sb *b, int type)
{
    FILE *f = fopen(PRINTOUT_FILE, "a");
    if (f) {
        fputs(b->s ? b->s : "", f);
        fclose(f);
    }
    if (npm == cap_pm) {
        cap_pm = cap_pm ? cap_pm * 2 : 64;
        pm = realloc(pm, cap_pm * sizeof *pm);
    }
    pm[npm].type = type;
    pm[npm].removed = 0;
    pm[npm].text = strdup(b->s ? b->s : "");
    last_doc_number = npm++;
    bytes_printed += (int)b->n;
    for (size_t i = 0; i < b->n; i++)
        lines_printed += b->s[i] == '\n';
    free(b->s);
    memset(b, 0, sizeof *b);
}

static void head(sb *b, const char *title)
{
    char d[11], t[9];
    now(d, t);
    sb_add(b, "----------------------------------------");
    sb_add(b, "%s", title);
    sb_add(b, "%s %s", d, t);
}

static void fm_add(int type, const char *fmt, ...)
{
    if (nfm == FM_MAX) return;
    now(fm[nfm].date, fm[nfm].time);
    fm[nfm].type = type;
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(fm[nfm].text, sizeof fm[nfm].text, fmt, ap);
    va_end(ap);
    nfm++;
}

static void rates_text(sb *b, const i64 *totals)
{
    for (int r = 0; r < 7; r++)
        if (totals[r]) sb_add(b, "  PTU %c%s%d%%  %s", 'A' + r, r < nrates ? " " : " ?", r < nrates ? rates[r] : 0, money(totals[r]));
}

/* ------------------------------------------------------------------ documents */

static int goods_index(const char *name, size_t size)
{
    int g = 0;
    while (g < ngoods && strncmp(goods[g].name, name, size)) g++;
    return g;
}

static int start_doc(int kind, const char *title)
{
    if (doc != D_NONE) return dev_fail(E_OPEN, "A document is already open");
    doc = kind;
    memset(cur_rate, 0, sizeof cur_rate);
    cur_items = cur_cash = 0;
    cur_payments = 0;
    cur_ereceipt[0] = 0;
    head(&cur, title);
    if (kind == D_RECEIPT && pending_buyer[0]) {
        sb_add(&cur, "NIP nabywcy: %s", pending_buyer);
        pending_buyer[0] = 0;
    }
    return 0;
}

static int need_doc(int kind)
{
    if (doc == kind) return 0;
    return dev_fail(E_NODOC, kind == D_RECEIPT ? "No receipt is open" : kind == D_INVOICE ? "No invoice is open" : "No document is open");
}

static i64 cur_total(void)
{
    i64 t = 0;
    for (int r = 0; r < 7; r++) t += cur_rate[r];
    return t;
}

static int start_receipt(const StartReceipt *s, const char *title)
{
    if (start_doc(D_RECEIPT, title)) return -1;
    for (int i = 0; i < 3 && i < s->numberOfLines; i++) sb_add(&cur, "%.*s", F(s->line[i]));
    if (!EMPTY(s->id)) sb_add(&cur, "ID: %.*s", F(s->id));
    return 0;
}

static int add_item(const Item *it)
{
    if (doc != D_RECEIPT && doc != D_INVOICE) return dev_fail(E_NODOC, "No receipt or invoice is open");
    int r = rate_index(it->ptu, sizeof it->ptu);
    if (r < 0) return dev_fail(E_RATE, "Invalid VAT rate '%.*s'", F(it->ptu));
    sb_add(&cur, "%.*s", F(it->name));
    sb_add(&cur, "  %.*s%s%.*s x %s = %s %c", F(it->qtty), EMPTY(it->unit) ? "" : " ", F(it->unit), money(it->price), money(it->brutto), 'A' + r);
    if (it->fItemDescription && !EMPTY(it->itemDescription)) sb_add(&cur, "  %.*s", F(it->itemDescription));
    cur_rate[r] += it->brutto;
    cur_items += it->brutto;
    if (goods_index(it->name, sizeof it->name) == ngoods && ngoods < (int)(sizeof goods / sizeof goods[0])) {
        SET(goods[ngoods].name, "%.*s", F(it->name));
        goods[ngoods++].rate = 'A' + r;
    }
    return 0;
}

/* discount and markup types: 1 percent discount, 2 amount discount, 3 percent markup, 4 amount markup */
static int change_of(int type, i64 base, i64 value, i64 *change, const char **label)
{
    switch (type) {
    case 1: *change = -percent(base, value); *label = "Rabat"; return 0;
    case 2: *change = -value; *label = "Rabat"; return 0;
    case 3: *change = percent(base, value); *label = "Narzut"; return 0;
    case 4: *change = value; *label = "Narzut"; return 0;
    }
    return dev_fail(E_PARAM, "Invalid discount type %d", type);
}

/* spreads a change of the whole receipt over its rates in proportion to their totals */
static void spread(i64 change)
{
    i64 total = cur_total(), left = change;
    int last = -1;
    for (int r = 0; r < 7; r++) {
        if (!cur_rate[r]) continue;
        i64 part = total ? change * cur_rate[r] / total : 0;
        cur_rate[r] += part;
        left -= part;
        last = r;
    }
    if (last >= 0) cur_rate[last] += left;
}

static int discount_all(int type, i64 value, const char *name, size_t size)
{
    if (need_doc(D_RECEIPT)) return -1;
    i64 change;
    const char *label;
    if (change_of(type, cur_total(), value, &change, &label)) return -1;
    spread(change);
    sb_add(&cur, "%s %.*s %s", label, (int)strnlen(name, size), name, money(change));
    return 0;
}

static int discount_ptu(const DiscountOrMarkupToPTU *d)
{
    if (need_doc(D_RECEIPT)) return -1;
    if (d->PTUNumber < 0 || d->PTUNumber > 6) return dev_fail(E_RATE, "Invalid VAT rate number %d", d->PTUNumber);
    i64 change;
    const char *label;
    if (change_of(d->discountType, cur_rate[d->PTUNumber], d->discount, &change, &label)) return -1;
    cur_rate[d->PTUNumber] += change;
    sb_add(&cur, "%s PTU %c %.*s %s", label, 'A' + d->PTUNumber, F(d->discountDescription), money(change));
    return 0;
}

static int bail(const BailIn *b, const char *label)
{
    if (need_doc(D_RECEIPT)) return -1;
    sb_add(&cur, "%s nr %d  %.*s  %s", label, b->conteinerNumber, F(b->qtty), money(b->amount));
    return 0;
}

static int prepayment(const Prepayment *p)
{
    static const char *labels[] = { "Zaliczka", "Rozliczenie zaliczki", "Storno zaliczki", "Storno rozliczenia zaliczki" };
    if (need_doc(D_RECEIPT)) return -1;
    int r = rate_index(p->ptu, sizeof p->ptu);
    if (r < 0) return dev_fail(E_RATE, "Invalid VAT rate '%.*s'", F(p->ptu));
    if (p->action < 0 || p->action > 3) return dev_fail(E_PARAM, "Invalid prepayment action %d", p->action);
    i64 v = p->action == 0 || p->action == 3 ? p->value : -p->value;
    cur_rate[r] += v;
    sb_add(&cur, "%s %.*s  %s %c", labels[p->action], F(p->itemName), money(v), 'A' + r);
    return 0;
}

static void keep_cashier(const char *name, size_t size)
{
    if (size && name[0]) sb_add(&cur, "Kasjer: %.*s", (int)strnlen(name, size), name);
}

static int print_end(void)
{
    if (doc != D_TAIL) return dev_fail(E_NODOC, "No receipt printout is open");
    doc = D_NONE;
    print_doc(&cur, T_RECEIPT);
    if (ereceipt_status) ereceipt_number = last_doc_number;
    return 0;
}

/* ends the fiscal part of a receipt; tail leaves the printout open for more lines until 700 */
static void end_receipt(i64 cash, int tail)
{
    sb_add(&cur, "SUMA %s %s", currency, money(cur_total()));
    rates_text(&cur, cur_rate);
    memcpy(last_rcp, cur_rate, sizeof last_rcp);
    for (int r = 0; r < 7; r++) day_rate[r] += cur_rate[r];
    receipts++;
    day_receipts++;
    drawer_cash += cash;
    sb_add(&cur, "Paragon nr %d", receipts);
    ereceipt_status = cur_ereceipt[0] != 0;
    if (ereceipt_status) sb_add(&cur, "e-paragon: %s", cur_ereceipt);
    last_doc_ok = last_trans_ok = 1;
    doc = D_TAIL;
    if (!tail) print_end();
}

static int end_plain(const EndReceipt *e, int tail)
{
    if (need_doc(D_RECEIPT)) return -1;
    if (e->total != cur_items) {
        last_doc_ok = 0;
        return dev_fail(E_TOTAL, "Total %s differs from the items' sum %s", money(e->total), money(cur_items));
    }
    sb_add(&cur, "Gotowka %s", money(e->value));
    if (e->value > e->total) sb_add(&cur, "Reszta %s", money(e->value - e->total));
    for (int i = 0; i < 3 && i < e->numberOfLines; i++) sb_add(&cur, "%.*s", F(e->line[i]));
    keep_cashier(e->cashierName, sizeof e->cashierName);
    end_receipt(e->total, tail);
    return 0;
}

static void payments1(const EndReceiptWithPaymentMethods1 *e)
{
    if (e->fCash) sb_add(&cur, "Gotowka %s", money(e->cash));
    if (e->fCard) sb_add(&cur, "Karta %.*s %s", F(e->cardName), money(e->card));
    if (e->fCheque) sb_add(&cur, "Czek %.*s %s", F(e->chequeName), money(e->cheque));
    if (e->fBon) sb_add(&cur, "Bon %.*s %s", F(e->bonName), money(e->bon));
    if (e->fContainerIn) sb_add(&cur, "Kaucja pobrana %s", money(e->containerIn));
    if (e->fContainerOut) sb_add(&cur, "Kaucja zwrocona %s", money(e->containerOut));
    if (e->fRest) sb_add(&cur, "Reszta %s", money(e->rest));
    for (int i = 0; i < 5; i++)
        if (!EMPTY(e->line[i])) sb_add(&cur, "%.*s", F(e->line[i]));
    keep_cashier(e->casheirName, sizeof e->casheirName);
}

static int end_payments1(const EndReceiptWithPaymentMethods1 *e, int tail)
{
    if (need_doc(D_RECEIPT)) return -1;
    if (e->discount && discount_all(e->DiscountType, e->discount, "", 0)) return -1;
    payments1(e);
    end_receipt((e->fCash ? e->cash : 0) - (e->fRest ? e->rest : 0), tail);
    return 0;
}

static int end_payments2(const EndReceiptWithPaymentMethods2 *e, int tail)
{
    if (need_doc(D_RECEIPT)) return -1;
    if (e->discount && discount_all(e->discountType, e->discount, "", 0)) return -1;
    for (int i = 0; !cur_payments && i < e->paymentMethodsCount && i < 16; i++)
        sb_add(&cur, "%.*s %s", F(e->paymentMethodName[i]), money(e->paymentMethod[i]));
    for (int i = 0; i < e->bailInCount && i < 32; i++)
        sb_add(&cur, "Kaucja pobrana nr %.*s %s", F(e->bailInNumber[i]), money(e->bailIn[i]));
    for (int i = 0; i < e->bailOutCount && i < 32; i++)
        sb_add(&cur, "Kaucja zwrocona nr %.*s %s", F(e->bailOutNumber[i]), money(e->bailOut[i]));
    if (e->payment) sb_add(&cur, "Wplata %s", money(e->payment));
    if (e->fRest) sb_add(&cur, "Reszta %s", money(e->rest));
    for (int i = 0; i < 3; i++)
        if (!EMPTY(e->line[i])) sb_add(&cur, "%.*s", F(e->line[i]));
    keep_cashier(e->cashier, sizeof e->cashier);
    end_receipt(cur_payments ? cur_cash : e->payment - (e->fRest ? e->rest : 0), tail || e->end == 3);
    return 0;
}

static int add_payment(const Payment *p)
{
    if (need_doc(D_RECEIPT)) return -1;
    sb_add(&cur, "Platnosc %.*s %s", F(p->name), money(p->value));
    cur_payments++;
    if (p->paymentMethod == 0) cur_cash += p->value;
    return 0;
}

static int abort_doc(void)
{
    if (doc == D_RECEIPT || doc == D_INVOICE) {
        sb_add(&cur, "ANULOWANY");
        print_doc(&cur, doc == D_RECEIPT ? T_RECEIPT_ABORT : T_INVOICE_ABORT);
        last_trans_ok = 0;
    } else if (doc == D_NONFISCAL) {
        sb_add(&cur, "PRZERWANY");
        print_doc(&cur, T_NONFISCAL);
    } else if (doc == D_TAIL) {
        sb_add(&cur, "PRZERWANY");
        return print_end();
    }
    doc = D_NONE;
    return 0;
}

static int start_invoice(const StartInvoice *s, const char *title)
{
    char t[120];
    if (EMPTY(s->invoiceNumberStr)) SET(t, "%s nr %d", title, s->invoiceNumber);
    else SET(t, "%s nr %.*s", title, F(s->invoiceNumberStr));
    if (start_doc(D_INVOICE, t)) return -1;
    if (!EMPTY(s->NIP)) sb_add(&cur, "NIP nabywcy: %.*s", F(s->NIP));
    if (!EMPTY(s->buyerName)) sb_add(&cur, "Nabywca: %.*s", F(s->buyerName));
    for (int i = 0; i < 8 && i < s->numberOfLinesReceiverData; i++) sb_add(&cur, "%.*s", F(s->line[i]));
    if (!EMPTY(s->paymentDate)) sb_add(&cur, "Termin platnosci: %.*s", F(s->paymentDate));
    if (!EMPTY(s->paymentMethod)) sb_add(&cur, "Forma platnosci: %.*s", F(s->paymentMethod));
    if (!EMPTY(s->systemNumber)) sb_add(&cur, "Nr systemowy: %.*s", F(s->systemNumber));
    return 0;
}

static int invoice_options(const InvoiceOptions *o)
{
    if (need_doc(D_INVOICE)) return -1;
    if (!EMPTY(o->saleDateYear)) sb_add(&cur, "Data sprzedazy: 20%.*s-%.*s-%.*s", F(o->saleDateYear), F(o->saleDateMonth), F(o->saleDateDay));
    if (!EMPTY(o->buyerName)) sb_add(&cur, "Nabywca: %.*s", F(o->buyerName));
    if (!EMPTY(o->paymentDeadline)) sb_add(&cur, "Termin platnosci: %.*s", F(o->paymentDeadline));
    if (!EMPTY(o->paymentMethod)) sb_add(&cur, "Forma platnosci: %.*s", F(o->paymentMethod));
    if (!EMPTY(o->additionalInfo)) sb_add(&cur, "%.*s", F(o->additionalInfo));
    sb_add(&cur, "Opcje: 0x%02X 0x%02X 0x%02X", o->printoutSummaryOption, o->printoutOption2, o->printoutOption3);
    return 0;
}

static void end_invoice(i64 cash)
{
    sb_add(&cur, "RAZEM %s %s", currency, money(cur_total()));
    rates_text(&cur, cur_rate);
    memcpy(last_inv, cur_rate, sizeof last_inv);
    for (int r = 0; r < 7; r++) day_rate[r] += cur_rate[r];
    drawer_cash += cash;
    last_doc_ok = last_trans_ok = 1;
    doc = D_NONE;
    print_doc(&cur, T_INVOICE);
}

static int end_invoice_plain(const EndInvoice *e)
{
    if (need_doc(D_INVOICE)) return -1;
    sb_add(&cur, "Do zaplaty %s", money(e->total));
    if (!EMPTY(e->paid)) sb_add(&cur, "%.*s %s", F(e->paid), money(e->payment));
    for (int i = 0; i < 3 && i < e->numberOfLinesFooter; i++) sb_add(&cur, "%.*s", F(e->line[i]));
    if (!EMPTY(e->code)) sb_add(&cur, "Kod: %.*s", F(e->code));
    if (!EMPTY(e->receiverName)) sb_add(&cur, "Odbiorca: %.*s", F(e->receiverName));
    if (!EMPTY(e->senderName)) sb_add(&cur, "Wystawca: %.*s", F(e->senderName));
    end_invoice(e->payment);
    return 0;
}

static int end_invoice_opt(const EndReceipt *e)
{
    if (need_doc(D_INVOICE)) return -1;
    sb_add(&cur, "Do zaplaty %s", money(e->total));
    sb_add(&cur, "Zaplacono %s", money(e->value));
    keep_cashier(e->cashierName, sizeof e->cashierName);
    end_invoice(e->value);
    return 0;
}

static int end_invoice_payments(const EndReceiptWithPaymentMethods1 *e)
{
    if (need_doc(D_INVOICE)) return -1;
    payments1(e);
    end_invoice((e->fCash ? e->cash : 0) - (e->fRest ? e->rest : 0));
    return 0;
}

static int nonfiscal_start(const NonFiscalPrintout *n)
{
    char t[64];
    SET(t, "WYDRUK NIEFISKALNY nr %d", n->printOutNumber);
    if (start_doc(D_NONFISCAL, t)) return -1;
    if (n->isIdTransaction) sb_add(&cur, "Transakcja: %.*s", F(n->idTransaction));
    return 0;
}

static int nonfiscal_line(const NonFiscalPrintout *n)
{
    if (doc != D_NONFISCAL && doc != D_TAIL) return dev_fail(E_NODOC, "No non-fiscal printout is open");
    for (int i = 0; i < 8; i++)
        if (!EMPTY(n->line[i])) sb_add(&cur, "%.*s", F(n->line[i]));
    return 0;
}

static int nonfiscal_end(const NonFiscalPrintout *n)
{
    if (need_doc(D_NONFISCAL)) return -1;
    for (int i = 0; i < 3 && i < n->additionalLineNumber; i++) sb_add(&cur, "%.*s", F(n->additionalLine[i]));
    if (n->isSystemNumber) sb_add(&cur, "Nr systemowy: %.*s", F(n->systemNumber));
    if (n->isEDocumentSendMode) sb_add(&cur, "e-dokument: protokol %d tryb %d", n->protocol, n->eDocumentSendMode);
    doc = D_NONE;
    last_doc_ok = 1;
    print_doc(&cur, T_NONFISCAL);
    return 0;
}

/* 214: the parts of a receipt in order, by the same code as the single commands */
static int receipt_complete(const ReceiptComplete *c)
{
    if (start_receipt(&c->startReceipt, "PARAGON FISKALNY")) return -1;
    for (int i = 0; i < c->itemCount && i < 200; i++) {
        if (add_item(&c->item[i])) return -1;
        const DiscountOrMarkupToSubtotal *s = &c->discountOrMarkupToSubtotal;
        if (s->discountType && c->discountSubtotalPos == i + 1 && discount_all(s->discountType, s->discount, s->discountDescription, sizeof s->discountDescription))
            return -1;
    }
    for (int i = 0; i < 7; i++)
        if (c->discountOrMarkupToPTU[i].discountType && discount_ptu(&c->discountOrMarkupToPTU[i])) return -1;
    for (int i = 0; i < 2; i++) {
        const DiscountOrMarkupToTransaction *d = &c->discountOrMarkupToTransaction[i];
        if (d->discountType && discount_all(d->discountType, d->value, d->discountName, sizeof d->discountName)) return -1;
    }
    for (int i = 0; i < c->bailInCount && i < 100; i++)
        if (bail(&c->bailIn[i], "Kaucja pobrana")) return -1;
    for (int i = 0; i < c->bailOutCount && i < 100; i++)
        if (bail(&c->bailOut[i], "Kaucja zwrocona")) return -1;
    if ((c->payment.value || c->payment.paymentMethod) && add_payment(&c->payment)) return -1;
    if (!EMPTY(c->eReceipt.data)) SET(cur_ereceipt, "%.*s", F(c->eReceipt.data));
    int tail = c->nonFicalPrintoutCount > 0;
    if (c->fEnd < 0 || c->fEnd > 2) return dev_fail(E_PARAM, "Invalid receipt end %d", c->fEnd);
    if (c->fEnd == 0 && end_plain(&c->endReceipt, tail)) return -1;
    if (c->fEnd == 1 && end_payments1(&c->endReceipt1, tail)) return -1;
    if (c->fEnd == 2 && end_payments2(&c->endReceipt2, tail)) return -1;
    if (doc != D_TAIL) return 0;
    for (int i = 0; i < c->nonFicalPrintoutCount && i < 200; i++)
        if (nonfiscal_line(&c->nonFiscalPrintout[i])) return -1;
    return print_end();
}

/* 304: start, items, then the options and their end, or the plain end */
static int invoice_complete(const InvoiceComplete *c)
{
    if (start_invoice(&c->startInvoice, "FAKTURA VAT")) return -1;
    for (int i = 0; i < c->itemCount && i < 200; i++)
        if (add_item(&c->item[i])) return -1;
    if (c->fInvoiceOptions)
        return invoice_options(&c->invoiceOptions) ? -1 : end_invoice_opt(&c->endInvoiceWOpt);
    return end_invoice_plain(&c->endInvoice);
}

/* ------------------------------------------------------------------ reports and cash */

static void who(sb *b, const char *cashier, size_t cs, const char *till, size_t ts)
{
    if (cashier[0] || till[0])
        sb_add(b, "Kasa %.*s  Kasjer %.*s", (int)strnlen(till, ts), till, (int)strnlen(cashier, cs), cashier);
}

static int daily_report(const DailyReport *d)
{
    sb b = { 0 };
    i64 total = 0;
    head(&b, "RAPORT DOBOWY FISKALNY");
    daily_reports++;
    sb_add(&b, "Raport nr %d za 20%.*s-%.*s-%.*s", daily_reports, F(d->year), F(d->month), F(d->day));
    rates_text(&b, day_rate);
    char text[200];
    int n = SET(text, "Raport dobowy nr %d:", daily_reports);
    for (int r = 0; r < 7; r++) {
        total += day_rate[r];
        if (day_rate[r] && n < (int)sizeof text) n += snprintf(text + n, sizeof text - n, " %c %s", 'A' + r, money(day_rate[r]));
    }
    sb_add(&b, "Sprzedaz brutto %s %s", currency, money(total));
    sb_add(&b, "Liczba paragonow %d", day_receipts);
    who(&b, d->cashier, sizeof d->cashier, d->cashNumber, sizeof d->cashNumber);
    if (n < (int)sizeof text) snprintf(text + n, sizeof text - n, " suma %s, paragony %d", money(total), day_receipts);
    fm_add(1, "%s", text);
    print_doc(&b, T_DAILY);
    memset(day_rate, 0, sizeof day_rate);
    day_receipts = 0;
    return 0;
}

static void amount(sb *b, const char *label, const char *name, size_t size, i64 v)
{
    if (v || (size && name[0])) sb_add(b, "%s %.*s %s", label, (int)strnlen(name, size), name, money(v));
}

static int change_report(const ChangeReport *c, int payments)
{
    sb b = { 0 };
    head(&b, payments ? "RAPORT ZMIANOWY" : "RAPORT ZMIANOWY BEZ PLATNOSCI");
    if (c->type) sb_add(&b, "Typ %d", c->type);
    sb_add(&b, "Zmiana %.*s", F(c->change));
    who(&b, c->cashier, sizeof c->cashier, c->cashNumber, sizeof c->cashNumber);
    if (!EMPTY(c->begin) || !EMPTY(c->end)) sb_add(&b, "Od %.*s do %.*s", F(c->begin), F(c->end));
    if (payments) {
        amount(&b, "Przychod", "", 0, c->income);
        amount(&b, "Gotowka", "", 0, c->cash);
        for (int i = 0; i < 8; i++) amount(&b, "Karta", c->cardName[i], 17, c->card[i]);
        for (int i = 0; i < 4; i++) amount(&b, "Czek", c->chequeName[i], 17, c->cheque[i]);
        for (int i = 0; i < 4; i++) amount(&b, "Bon", c->bonName[i], 17, c->bon[i]);
        amount(&b, "Wplaty", "", 0, c->cashIn);
        amount(&b, "Kaucje pobrane", "", 0, c->containersIn);
        amount(&b, "Wyplaty", "", 0, c->cashOut);
        amount(&b, "Kaucje zwrocone", "", 0, c->containersOut);
        amount(&b, "Stan kasy", "", 0, c->cashState);
    }
    if (!EMPTY(c->receiptQuantity)) sb_add(&b, "Paragony %.*s", F(c->receiptQuantity));
    if (!EMPTY(c->abortQuantity)) sb_add(&b, "Anulowane %.*s", F(c->abortQuantity));
    if (!EMPTY(c->stornoQuantity)) sb_add(&b, "Storna %.*s", F(c->stornoQuantity));
    print_doc(&b, T_NONFISCAL);
    return 0;
}

static int change_report2(const ChangeReport2 *c)
{
    static const char *types[] = { "Platnosc", "Czek", "Bon", "Kompensata", "Kredyt" };
    sb b = { 0 };
    head(&b, "RAPORT ZMIANOWY");
    sb_add(&b, "Zmiana %.*s", F(c->change));
    who(&b, c->cashier, sizeof c->cashier, c->tillNumber, sizeof c->tillNumber);
    if (!EMPTY(c->begin) || !EMPTY(c->end)) sb_add(&b, "Od %.*s do %.*s", F(c->begin), F(c->end));
    amount(&b, "Przychod", "", 0, c->income);
    amount(&b, "Gotowka", "", 0, c->cash);
    amount(&b, "Wplaty", "", 0, c->payment);
    amount(&b, "Rozchod", "", 0, c->outcome);
    amount(&b, "Wyplaty", "", 0, c->payout);
    for (int i = 0; i < c->paymentMethodsCount && i < 16; i++) {
        int t = c->paymentType[i];
        amount(&b, t >= 0 && t < 5 ? types[t] : "Platnosc", c->paymentMethodName[i], 17, c->paymentMethod[i]);
    }
    amount(&b, "Kaucje pobrane", "", 0, c->bailInSum);
    for (int i = 0; i < c->bailInCount && i < 32; i++) amount(&b, "  Kaucja", c->bailInName[i], 25, c->bailIn[i]);
    amount(&b, "Kaucje zwrocone", "", 0, c->bailOutSum);
    for (int i = 0; i < c->bailOutCount && i < 32; i++) amount(&b, "  Kaucja", c->bailOutName[i], 25, c->bailOut[i]);
    amount(&b, "Stan kasy", "", 0, c->tillStatus);
    if (!EMPTY(c->receiptCount)) sb_add(&b, "Paragony %.*s", F(c->receiptCount));
    if (!EMPTY(c->receiptAbortCount)) sb_add(&b, "Anulowane %.*s", F(c->receiptAbortCount));
    if (!EMPTY(c->stornoCount)) sb_add(&b, "Storna %.*s", F(c->stornoCount));
    print_doc(&b, T_NONFISCAL);
    return 0;
}

static int slip(int type, const char *fmt, ...)
{
    sb b = { 0 };
    char line[300];
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(line, sizeof line, fmt, ap);
    va_end(ap);
    head(&b, line);
    print_doc(&b, type);
    return 0;
}

/* ------------------------------------------------------------------ fiscal memory */

static int fm_in(int i)
{
    if (fm_by_date) return strcmp(fm[i].date, fm_from) >= 0 && strcmp(fm[i].date, fm_to) <= 0;
    return i + 1 >= fm_next && i + 1 <= fm_last;
}

static void fm_request(void)
{
    memset(&fm_pending, 0, sizeof fm_pending);
    for (int i = fm_next - 1; i < nfm && (fm_by_date || i + 1 <= fm_last); i++) {
        if (i < 0 || !fm_in(i)) continue;
        fm_pending.recordNumber = i + 1;
        fm_pending.recordID = fm[i].type;
        fm_pending.fullDataSize = SET(fm_pending.data, "%s %s %s", fm[i].date, fm[i].time, fm[i].text);
        fm_next = i + 2;
        return;
    }
    fm_next = nfm + 1;
}

static void ymd(char *out, const char *y, const char *m, const char *d)
{
    snprintf(out, 11, "20%.2s-%.2s-%.2s", y, m, d);
}

/* prints the fiscal memory records in a range, those of one type or all (type 0); a range by
   number counts daily reports for type 1, else records */
static int fm_report(const char *title, int type, int by_date, const char *d1, const char *d2, long n1, long n2)
{
    sb b = { 0 };
    head(&b, title);
    if (by_date) sb_add(&b, "Od %s do %s", d1, d2);
    else sb_add(&b, "Od nr %ld do nr %ld", n1, n2);
    int count = 0, daily = 0;
    for (int i = 0; i < nfm; i++) {
        daily += fm[i].type == 1;
        long nr = type == 1 ? daily : i + 1;
        int in = by_date ? strcmp(fm[i].date, d1) >= 0 && strcmp(fm[i].date, d2) <= 0 : nr >= n1 && nr <= n2;
        if (!in || (type && fm[i].type != type)) continue;
        sb_add(&b, "%d %s %s %s", i + 1, fm[i].date, fm[i].time, fm[i].text);
        count++;
    }
    sb_add(&b, "Liczba zapisow %d", count);
    print_doc(&b, 1);
    return 0;
}

/* ------------------------------------------------------------------ protected memory */

#define T_COPY 512

static void doc_header(int id, char *out, size_t size)
{
    const char *t = pm[id].text, *l2 = strchr(t, '\n');
    const char *l3 = l2 ? strchr(l2 + 1, '\n') : NULL;
    const char *l4 = l3 ? strchr(l3 + 1, '\n') : NULL;
    if (!l3 || !l4) {
        snprintf(out, size, "JPK_ID %d", id);
        return;
    }
    snprintf(out, size, "JPK_ID %d %.*s %.*s", id, (int)(l3 - l2 - 1), l2 + 1, (int)(l4 - l3 - 1), l3 + 1);
}

static long number_or(const char *s, size_t size, long dflt)
{
    return strnlen(s, size) ? strtol(s, NULL, 10) : dflt;
}

/* prints again the kept documents of the types and JPK id range given */
static int reprint(const char *title, int types, long from, long to)
{
    sb b = { 0 };
    head(&b, title);
    int count = 0;
    for (long i = from < 0 ? 0 : from; i <= to && i < npm; i++) {
        if (!(pm[i].type & types)) continue;
        sb_add(&b, "KOPIA JPK_ID %ld", i);
        sb_add(&b, "%s", pm[i].text);
        count++;
    }
    sb_add(&b, "Liczba dokumentow %d", count);
    print_doc(&b, T_COPY);
    return 0;
}

static int jpk_read(void *data, int len)
{
    static JPKDocRead r;
    memset(&r, 0, sizeof r);
    long id = (long)jpk_req.JPK_ID;
    if (id >= 0 && id < npm && (pm[id].type & jpk_req.docType)) {
        r.status = 1;
        r.docType = pm[id].type;
        r.JPK_ID = id;
        if (jpk_req.content == 0) doc_header(id, r.data, sizeof r.data);
        else SET(r.data, "%s", pm[id].text);
        r.size = (i32)strlen(r.data);
    }
    return reply(data, len, &r, sizeof r);
}

/* ------------------------------------------------------------------ e-documents */

static void b64(sb *b, const unsigned char *s, size_t n)
{
    static const char k[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
    b->s = malloc(4 * ((n + 2) / 3) + 1);
    b->n = 0;
    for (size_t i = 0; i < n; i += 3) {
        unsigned v = s[i] << 16 | (i + 1 < n ? s[i + 1] << 8 : 0) | (i + 2 < n ? s[i + 2] : 0);
        b->s[b->n++] = k[v >> 18 & 63];
        b->s[b->n++] = k[v >> 12 & 63];
        b->s[b->n++] = i + 1 < n ? k[v >> 6 & 63] : '=';
        b->s[b->n++] = i + 2 < n ? k[v & 63] : '=';
    }
    b->s[b->n] = 0;
}

static void xml(sb *b, int id)
{
    sb_add(b, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
    sb_add(b, "<document jpkId=\"%d\" type=\"%d\">", id, pm[id].type);
    for (const char *l = pm[id].text; *l; l++) {
        if (l == pm[id].text || l[-1] == '\n') sb_put(b, "  <line>", 8);
        if (*l == '\n') sb_put(b, "</line>\n", 8);
        else if (*l == '&') sb_put(b, "&amp;", 5);
        else if (*l == '<') sb_put(b, "&lt;", 4);
        else if (*l == '>') sb_put(b, "&gt;", 4);
        else sb_put(b, l, 1);
    }
    sb_add(b, "</document>");
}

/* 86: normal mode starts the document from its first part; getNextPart goes on */
static int edoc_request(const EDocument *e)
{
    memcpy(&edoc_req, e, offsetof(EDocument, data));
    if (e->mode == 1) return 0;
    free(edoc_buf);
    edoc_buf = NULL;
    edoc_len = edoc_pos = edoc_found = 0;
    if (e->number < 0 || e->number >= npm || pm[e->number].removed) return 0;
    sb b = { 0 };
    if (e->dataType == 0) xml(&b, e->number);
    else if (e->dataType == 1) {
        b64(&b, (const unsigned char *)pm[e->number].text, strlen(pm[e->number].text));
        log_line("bitmap frame of document %d sent as its printed text in base64: the stand-in draws no pixels", e->number);
    } else return dev_fail(E_PARAM, "Invalid e-document data type %d", e->dataType);
    edoc_buf = b.s;
    edoc_len = (int)b.n;
    edoc_found = 1;
    return 0;
}

static int edoc_read(void *data, int len)
{
    static EDocument r;
    memset(&r, 0, offsetof(EDocument, data));
    memcpy(&r, &edoc_req, offsetof(EDocument, data));
    r.data[0] = 0;
    r.status = 0;
    if (edoc_found) {
        int part = edoc_len - edoc_pos < PART_MAX ? edoc_len - edoc_pos : PART_MAX;
        r.status = part > 0 ? 1 : 2;
        r.totalSize = edoc_len;
        r.position = edoc_pos;
        r.size = part;
        memcpy(r.data, edoc_buf + edoc_pos, part);
        r.data[part] = 0;
        edoc_pos += part;
    }
    return reply(data, len, &r, offsetof(EDocument, data) + r.size + 1 > sizeof r ? sizeof r : offsetof(EDocument, data) + r.size + 1);
}

/* ------------------------------------------------------------------ status */

static void fill_dle(DLEStatus *d)
{
    memset(d, 0, sizeof *d);
    d->isOnline = d->isComm = port_open;
}

static void fill_dle2(DLE2Status *d)
{
    memset(d, 0, sizeof *d);
    d->lastError = err_dev ? err_dev : err_drv;
    d->lastPrintoutNr = npm;
    d->lastReceiptNr = receipts;
    d->lastCommandError = !last_cmd_ok;
    d->transactionMode = doc != D_NONE;
    d->additionalLinesInReceiptMode = doc == D_TAIL;
}

static void fill_enq(ENQStatus *e)
{
    memset(e, 0, sizeof *e);
    e->lastCommandOK = last_cmd_ok;
    e->transactionMode = doc != D_NONE;
    e->lastTransactionOK = last_trans_ok;
}

static void fill_status(ReadSTATUS *s)
{
    time_t t = time(NULL);
    struct tm *l = localtime(&t);
    memset(s, 0, sizeof *s);
    s->lastError = err_dev ? err_dev : err_drv;
    s->transaction = doc != D_NONE;
    s->transactionOK = last_trans_ok;
    s->Year = l->tm_year + 1900;
    s->Month = l->tm_mon + 1;
    s->Day = l->tm_mday;
    for (int r = 0; r < 7; r++) {
        s->ptu[r] = r < nrates ? rates[r] : 0;
        s->totalizer[r] = (i32)(totalizers_mode == 1 ? last_inv[r] : last_rcp[r]);
    }
    s->receiptAmount = day_receipts;
    s->cash = (i32)drawer_cash;
}

/* ------------------------------------------------------------------ device information */

static int count_fm(int type)
{
    int n = 0;
    for (int i = 0; i < nfm; i++) n += fm[i].type == type;
    return n;
}

static const char *last_fm_date(int type)
{
    for (int i = nfm - 1; i >= 0; i--)
        if (!type || fm[i].type == type) return fm[i].date;
    return "";
}

/* the counts DetailedForFMInfo and DeviceFMInfoVersion2 share */
#define FM_COUNTS(r)                                                                              \
    (r).FMSize = (r).maxNumberOfRecords = FM_MAX;                                                 \
    (r).numberOfRecords = nfm;                                                                    \
    (r).numberOfDailyReports = count_fm(1);                                                       \
    (r).numberOfPTUChanges = count_fm(4);                                                         \
    (r).numberOfCurrencyChanges = count_fm(11);                                                   \
    SET((r).currentCurrencyName, "%s", currency)

/* the reads that follow 42, each answering the kind of information asked */
static int device_info(int id, void *data, int len)
{
    static const int kinds[][2] = { { 53, 0 }, { 54, 1 }, { 55, 2 }, { 56, 3 }, { 57, 4 }, { 58, 5 }, { 59, 6 }, { 61, 7 }, { 43, 8 }, { 60, 10 }, { 64, 11 }, { 62, 20 } };
    for (int k = 0; k < 12; k++)
        if (kinds[k][0] == id && kinds[k][1] != info_kind)
            return dev_fail(E_KIND, "Information of kind %d was asked, not %d", info_kind, kinds[k][1]);
    switch (id) {
    case 53: {
        DeviceGeneralInfo r = { 0 };
        SET(r.deviceName, NAME);
        SET(r.programVersion, VERSION);
        SET(r.printingModuleVersion, VERSION);
        r.printWidth = WIDTH;
        r.fiscalMemorySize = FM_MAX;
        return reply(data, len, &r, sizeof r);
    }
    case 54: {
        DetailedForFMInfo r = { 0 };
        FM_COUNTS(r);
        return reply(data, len, &r, sizeof r);
    }
    case 60: {
        DeviceFMInfoVersion2 r = { 0 };
        FM_COUNTS(r);
        SET(r.lastDailyReportDate, "%s", last_fm_date(1));
        SET(r.lastFMRecordDate, "%s", last_fm_date(0));
        return reply(data, len, &r, sizeof r);
    }
    case 55: {
        DetailedAboutPower r = { { 0 } };
        return reply(data, len, &r, sizeof r);
    }
    case 56: {
        PrintoutStatusInfo r = { { 0 } };
        SET(r.printoutModuleVersion, VERSION);
        r.printoutMaxNumberOfSigns = r.printoutWidth = WIDTH;
        return reply(data, len, &r, sizeof r);
    }
    case 57: {
        DrawerState r = { drawer_open };
        return reply(data, len, &r, sizeof r);
    }
    case 58: {
        CacheInfo r = { 0 };
        r.occupiedSize = bytes_printed;
        r.occupiedPrintoutLinesSize = lines_printed;
        return reply(data, len, &r, sizeof r);
    }
    case 59: {
        StateOfGoodsBase r = { ngoods };
        return reply(data, len, &r, sizeof r);
    }
    case 61: {
        DeviceFMInfoVersion3 r = { 0 };
        r.numberOfGeneralEvents = nfm;
        r.maxNumberOfGeneralEvents = FM_MAX;
        r.numberOfFiscalDocs = npm;
        return reply(data, len, &r, sizeof r);
    }
    case 43: {
        DeviceFMInfoVersion4 r = { 0 };
        r.numberOfRecords = nfm;
        r.maxNumberOfRecords = FM_MAX;
        return reply(data, len, &r, sizeof r);
    }
    case 62: {
        PowerSupplyInfo r = { 0 };
        return reply(data, len, &r, sizeof r);
    }
    default: {
        FiscalizationInfo r = { 0 };
        return reply(data, len, &r, sizeof r);
    }
    }
}

/* ------------------------------------------------------------------ configuration */

static int set_ptu(const PTU *p)
{
    if (p->numberOfRates < 1 || p->numberOfRates > 7) return dev_fail(E_PARAM, "Invalid number of rates %d", p->numberOfRates);
    nrates = p->numberOfRates;
    memcpy(rates, p->rate, sizeof rates);
    sb b = { 0 };
    char text[200];
    int n = SET(text, "Stawki PTU:");
    head(&b, "ZMIANA STAWEK PTU");
    for (int r = 0; r < nrates; r++) {
        sb_add(&b, "PTU %c %d%%", 'A' + r, rates[r]);
        n += snprintf(text + n, sizeof text - n, " %c %d%%", 'A' + r, rates[r]);
    }
    who(&b, p->cashier, sizeof p->cashier, p->cashNumber, sizeof p->cashNumber);
    fm_add(4, "%s", text);
    print_doc(&b, T_EVENT);
    return 0;
}

static unsigned crc16(const unsigned char *s, long n)
{
    unsigned c = 0xFFFF;
    for (long i = 0; i < n; i++) {
        c ^= (unsigned)s[i] << 8;
        for (int k = 0; k < 8; k++) c = c & 0x8000 ? (c << 1 ^ 0x1021) & 0xFFFF : (c << 1) & 0xFFFF;
    }
    return c;
}

/* reads the file at a path given with backslashes, relative to the working directory */
static unsigned char *read_file(const char *path, size_t size, long *n)
{
    char p[300];
    SET(p, "%.*s", (int)strnlen(path, size), path);
    for (char *c = p; *c; c++)
        if (*c == '\\') *c = '/';
    FILE *f = fopen(p, "rb");
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    *n = ftell(f);
    fseek(f, 0, SEEK_SET);
    unsigned char *s = malloc(*n > 0 ? *n : 1);
    if (fread(s, 1, *n, f) != (size_t)*n) {
        free(s);
        s = NULL;
    }
    fclose(f);
    return s;
}

static int two_digits(const char *s, int lo, int hi, int empty_ok)
{
    if (!s[0]) return empty_ok ? 0 : -1;
    if (!isdigit((unsigned char)s[0]) || (s[1] && !isdigit((unsigned char)s[1])) || (s[1] && s[2])) return -1;
    int v = atoi(s);
    return v >= lo && v <= hi ? v : -1;
}

static int change_currency(const CurrencyChange *c)
{
    static const int days[] = { 31, 29, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
    char y[3], m[3], d[3], h[3], mi[3], s[3];
    SET(y, "%.*s", F(c->year));
    SET(m, "%.*s", F(c->month));
    SET(d, "%.*s", F(c->day));
    SET(h, "%.*s", F(c->hour));
    SET(mi, "%.*s", F(c->minute));
    SET(s, "%.*s", F(c->second));
    int month = two_digits(m, 1, 12, 0), day = two_digits(d, 1, 31, 0);
    if (two_digits(y, 0, 99, 0) < 0 || month < 0 || day < 0 || day > days[month - 1] || two_digits(h, 0, 23, 1) < 0 ||
        two_digits(mi, 0, 59, 1) < 0 || two_digits(s, 0, 59, 1) < 0)
        return dev_fail(E_DATE, "Invalid date or time 20%s-%s-%s %s:%s:%s", y, m, d, h, mi, s);
    if (EMPTY(c->currencyName)) return dev_fail(E_PARAM, "No currency name");
    SET(currency, "%.*s", F(c->currencyName));
    char text[120];
    SET(text, "Zmiana waluty na %s kurs %.*s od 20%s-%s-%s %s:%s", currency, F(c->exchangeRate), y, m, d, h[0] ? h : "00", mi[0] ? mi : "00");
    fm_add(11, "%s", text);
    return slip(T_EVENT, "%s", text);
}

static int sale_possible(void)
{
    int r = rate_index(sale_req.PTU, sizeof sale_req.PTU);
    if (r < 0 || r >= nrates) return 0;
    int g = goods_index(sale_req.itemName, sizeof sale_req.itemName);
    return g == ngoods || goods[g].rate == 'A' + r;
}

static void print_goods(const DatabaseControl *c)
{
    sb b = { 0 };
    head(&b, "BAZA TOWAROWA");
    for (int g = 0; g < ngoods; g++) sb_add(&b, "%s  %c", goods[g].name, goods[g].rate);
    sb_add(&b, "Liczba towarow %d", ngoods);
    who(&b, c->cashier, sizeof c->cashier, c->cashNumber, sizeof c->cashNumber);
    print_doc(&b, T_NONFISCAL);
}

/* ------------------------------------------------------------------ commands */

#define NEED(T)                                                                     \
    if (!data || len < (int)sizeof(T)) return drv_fail(E_BUFFER, "Buffer too small for " #T); \
    T *p = data;

/* status reads, which leave the last error and the last command's result as they are */
static int is_status(int id)
{
    static const int ids[] = { 2, 3, 4, 5, 8, 9, 10, 11, 25, 26, 27, 30, 31, 32, 215 };
    for (unsigned i = 0; i < sizeof ids / sizeof ids[0]; i++)
        if (ids[i] == id) return 1;
    return 0;
}

static int command(int id, void *data, int len)
{
    switch (id) {
    /* requests whose answer the next read gives */
    case 2: case 4: case 8: case 10: case 16: case 20: case 26: case 30: case 32: case 68: case 71: case 77: case 84: case 92:
        return 0;
    case 3: { DLEStatus r; fill_dle(&r); return reply(data, len, &r, sizeof r); }
    case 5: { ENQStatus r; fill_enq(&r); return reply(data, len, &r, sizeof r); }
    case 31: { DLE2Status r; fill_dle2(&r); return reply(data, len, &r, sizeof r); }
    case 9: case 27: { ReadSTATUS r; fill_status(&r); return reply(data, len, &r, sizeof r); }
    case 11: { ReadERROR r = { err_dev ? err_dev : err_drv }; return reply(data, len, &r, sizeof r); }
    case 25: { NEED(TotalizersMode) totalizers_mode = p->mode; return 0; }
    case 215: return last_doc_ok ? 0 : -1;
    case 402: { NEED(ErrorsControl) errors_control = *p; return 0; }
    case 403: return reply(data, len, &errors_control, sizeof errors_control);

    case 200: { NEED(StartReceipt) return start_receipt(p, "PARAGON FISKALNY"); }
    case 219: { NEED(StartReceipt) return start_receipt(p, "PARAGON FISKALNY (offline)"); }
    case 201: case 301: { NEED(Item) return add_item(p); }
    case 202: { NEED(EndReceipt) return end_plain(p, 0); }
    case 203: return abort_doc();
    case 204: { NEED(DiscountOrMarkupToTransaction) return discount_all(p->discountType, p->value, p->discountName, sizeof p->discountName); }
    case 205: { NEED(DiscountOrMarkupToPTU) return discount_ptu(p); }
    case 206: { NEED(DiscountOrMarkupToSubtotal) return discount_all(p->discountType, p->discount, p->discountDescription, sizeof p->discountDescription); }
    case 207: { NEED(BailIn) return bail(p, "Kaucja pobrana"); }
    case 208: { NEED(BailIn) return bail(p, "Storno kaucji pobranej"); }
    case 209: { NEED(BailIn) return bail(p, "Kaucja zwrocona"); }
    case 210: { NEED(BailIn) return bail(p, "Storno kaucji zwroconej"); }
    case 211: { NEED(EndReceiptWithPaymentMethods1) return end_payments1(p, 0); }
    case 212: { NEED(Payment) return add_payment(p); }
    case 213: { NEED(EndReceiptWithPaymentMethods2) return end_payments2(p, 0); }
    case 214: { NEED(ReceiptComplete) return receipt_complete(p); }
    case 216: { NEED(Prepayment) return prepayment(p); }
    case 217: {
        NEED(BailInReceiptLine)
        if (need_doc(D_RECEIPT)) return -1;
        sb_add(&cur, "Kaucja typ %d nr %d  %.*s x %s = %s", p->bailType, p->number, F(p->qtty), money(p->price), money(p->value));
        return 0;
    }
    case 218: {
        NEED(EReceipt)
        if (need_doc(D_RECEIPT)) return -1;
        SET(cur_ereceipt, "%.*s", F(p->data));
        return 0;
    }

    case 300: { NEED(StartInvoice) return start_invoice(p, "FAKTURA VAT"); }
    case 308: { NEED(StartInvoice) return start_invoice(p, "FAKTURA VAT (online)"); }
    case 302: { NEED(EndInvoice) return end_invoice_plain(p); }
    case 303: { NEED(InvoiceOptions) return invoice_options(p); }
    case 304: { NEED(InvoiceComplete) return invoice_complete(p); }
    case 306: { NEED(EndReceipt) return end_invoice_opt(p); }
    case 307: { NEED(EndReceiptWithPaymentMethods1) return end_invoice_payments(p); }

    case 600: { NEED(NonFiscalPrintout) return nonfiscal_start(p); }
    case 601: { NEED(NonFiscalPrintout) return nonfiscal_line(p); }
    case 602: { NEED(NonFiscalPrintout) return nonfiscal_end(p); }
    case 700: return print_end();

    case 100: { NEED(DailyReport) return daily_report(p); }
    case 101: { NEED(ChangeReport) return change_report(p, 0); }
    case 102: { NEED(ChangeReport) return change_report(p, 1); }
    case 111: { NEED(ChangeReport2) return change_report2(p); }
    case 108: {
        NEED(CashState)
        return slip(T_NONFISCAL, "STAN KASY %s %s  Kasa %.*s  Kasjer %.*s", currency, money(drawer_cash), F(p->cashNumber), F(p->cashier));
    }
    case 112: case 113: {
        NEED(CashInOut)
        drawer_cash += id == 112 ? p->cash : -p->cash;
        return slip(T_NONFISCAL, "%s %s %s  Kasa %.*s  Kasjer %.*s", id == 112 ? "WPLATA DO KASY" : "WYPLATA Z KASY", currency, money(p->cash), F(p->cashNumber), F(p->cashier));
    }
    case 500: case 501: {
        NEED(Cashier)
        return slip(T_NONFISCAL, "%s %.*s  Kasa %.*s", id == 500 ? "ZALOGOWANIE KASJERA" : "WYLOGOWANIE KASJERA", F(p->cashier), F(p->cashNumber));
    }
    case 400: drawer_open = 1; return slip(T_EVENT, "SZUFLADA OTWARTA");
    case 80: { NEED(PaperEjection) return slip(T_EVENT, "WYSUW PAPIERU %d linii", p->linesAmount); }
    case 401: { NEED(DisplayCONTROL) log_line("display %d: %.*s", p->action, F(p->text)); return 0; }
    case 75: log_line("display: menu"); return 0;

    case 103: case 104: {
        NEED(PeriodicReport)
        char d1[11], d2[11];
        ymd(d1, p->beginYear, p->beginMonth, p->beginDay);
        ymd(d2, p->endYear, p->endMonth, p->endDay);
        return fm_report("RAPORT OKRESOWY", 1, id == 103, d1, d2, number_or(p->beginNr, sizeof p->beginNr, 1), number_or(p->endNr, sizeof p->endNr, daily_reports));
    }
    case 105: case 106: {
        NEED(FiscalMemory)
        char d1[11], d2[11];
        SET(d1, "%.*s", F(p->beginDate));
        SET(d2, "%.*s", F(p->endDate));
        return fm_report("RAPORT Z PAMIECI FISKALNEJ", 0, id == 105, d1, d2, (long)p->beginNr, (long)p->endNr);
    }
    case 45: {
        NEED(FiscalMemoryRecords)
        fm_by_date = 0;
        fm_next = p->startNumber;
        fm_last = p->endNumber;
        return 0;
    }
    case 44: {
        NEED(FiscalMemoryRecords)
        fm_by_date = 1;
        fm_next = 1;
        SET(fm_from, "%.*s", F(p->startDate));
        SET(fm_to, "%.*s", F(p->endDate));
        return 0;
    }
    case 46: fm_request(); return 0;
    case 47: return reply(data, len, &fm_pending, sizeof fm_pending);

    case 17: {
        PM r = { { 0 } };
        r.JPKID = npm;
        r.firstDRNumber = daily_reports ? 1 : 0;
        for (int i = 0; i < npm; i++) r.usedSpaceAmount += (i32)strlen(pm[i].text);
        return reply(data, len, &r, sizeof r);
    }
    case 48: { NEED(JPKDocRequest) jpk_req = *p; return 0; }
    case 49: return jpk_read(data, len);
    case 21: {
        RepositoryINFO r = { { 0 } };
        r.JPKAmount = npm;
        return reply(data, len, &r, sizeof r);
    }
    case 109: {
        NEED(PrintoutFromPM)
        if (p->type != 0) return dev_fail(E_PARAM, "Invalid printout type %d", p->type);
        return reprint("WYDRUK Z PAMIECI CHRONIONEJ", T_RECEIPT, number_or(p->rangeFrom, sizeof p->rangeFrom, 0), number_or(p->rangeTo, sizeof p->rangeTo, npm));
    }
    case 110: {
        NEED(JPK)
        return reprint("WYDRUK DANYCH JPK", p->documentType ? p->documentType : -1, number_or(p->rangeFrom, sizeof p->rangeFrom, 0), number_or(p->rangeTo, sizeof p->rangeTo, npm));
    }

    case 82: {
        NEED(EDocumentCert)
        int n = (int)strnlen(p->data, sizeof p->data);
        if (p->totalDataSize <= 0 || p->dataOffset < 0 || p->dataOffset + n > p->totalDataSize)
            return dev_fail(E_PARAM, "Certificate part outside its size");
        return 0;
    }
    case 83: { NEED(MfHUBSettings) mfhub = *p; return 0; }
    case 85: return reply(data, len, &mfhub, sizeof mfhub);
    case 86: { NEED(EDocument) return edoc_request(p); }
    case 87: return edoc_read(data, len);
    case 88: return 0;
    case 89: {
        EDocumentBaseInfo r = { 0 };
        if (data && len >= (int)sizeof r) r = *(EDocumentBaseInfo *)data;
        r.count = 0;
        r.JPKID = 0;
        for (int i = 0; i < npm; i++)
            if (!pm[i].removed) {
                r.count++;
                r.JPKID = i;
            }
        r.status = r.count > 0;
        return reply(data, len, &r, sizeof r);
    }
    case 90: {
        NEED(EDocumentBaseInfo)
        if (p->JPKID < 0 || p->JPKID >= npm || pm[p->JPKID].removed) return dev_fail(E_NODATA, "No e-document %d in the base", p->JPKID);
        pm[p->JPKID].removed = 1;
        return 0;
    }
    case 91: { NEED(EDocumentVisualization) visual = *p; return 0; }
    case 93: return reply(data, len, &visual, sizeof visual);

    case 42: { NEED(InfoType) info_kind = p->infoType; return 0; }
    case 43: case 53: case 54: case 55: case 56: case 57: case 58: case 59: case 60: case 61: case 62: case 64:
        return device_info(id, data, len);

    case 23: { NEED(PTU) return set_ptu(p); }
    case 41: {
        NEED(BuyerID)
        if (doc == D_RECEIPT) sb_add(&cur, "NIP nabywcy: %.*s", F(p->id));
        else SET(pending_buyer, "%.*s", F(p->id));
        return 0;
    }
    case 38: {
        NEED(ConfigParam)
        log_line("config parameter %d = %.*s", p->key, F(p->value));
        return 0;
    }
    case 33: free(img); img = NULL; img_len = 0; return 0;
    case 34: {
        NEED(IMG)
        free(img);
        img = read_file(p->bmpPath, sizeof p->bmpPath, &img_len);
        return img ? 0 : dev_fail(E_FILE, "Cannot read %.*s", F(p->bmpPath));
    }
    case 35: return img ? 0 : dev_fail(E_NODATA, "No image");
    case 36: {
        NEED(IMG)
        if (!img) return dev_fail(E_NODATA, "No image");
        SET(p->crc, "%04X", crc16(img, img_len));
        return 0;
    }
    case 37: {
        NEED(IMG)
        long n;
        unsigned char *s = read_file(p->bmpPath, sizeof p->bmpPath, &n);
        if (!s) return dev_fail(E_FILE, "Cannot read %.*s", F(p->bmpPath));
        SET(p->crc, "%04X", crc16(s, n));
        free(s);
        return 0;
    }
    case 67: { NEED(USBConfig) usb = *p; return 0; }
    case 69: return reply(data, len, &usb, sizeof usb);
    case 70: { NEED(CurrencyChange) return change_currency(p); }
    case 76: { NEED(CurrencyChange) int recount_mode = p->printoutMode; log_line("recount printout %s", recount_mode == 1 ? "off" : "on"); return 0; }
    case 73: { NEED(SalePossibility) sale_req = *p; return 0; }
    case 74: {
        SalePossibility r = sale_req;
        r.result = sale_possible();
        return reply(data, len, &r, sizeof r);
    }
    case 78: {
        ServiceLock r = { { 0 } };
        time_t t = started + 365 * 24 * 3600;
        struct tm *l = localtime(&t);
        strftime(r.year, sizeof r.year, "%y", l);
        strftime(r.month, sizeof r.month, "%m", l);
        strftime(r.day, sizeof r.day, "%d", l);
        return reply(data, len, &r, sizeof r);
    }
    case 79: { NEED(DatabaseControl) print_goods(p); return 0; }
    case 28: {
        NEED(Packet)
        SET(p->packetRead, "%.*s", F(p->packetSend));
        log_line("packet answered by loopback: the stand-in does not speak the printer's wire protocol");
        return 0;
    }

    case 50: case 63: {
        NEED(EReceiptCfg)
        int i = 0;
        while (i < necfg && ecfg[i].typeK != p->typeK) i++;
        if (i == 16) return dev_fail(E_FULL, "No room for more e-receipt settings");
        ecfg[i] = *p;
        necfg += i == necfg;
        return 0;
    }
    case 51: { NEED(EReceiptCfg) ecfg_asked = p->typeK; return 0; }
    case 52:
        for (int i = 0; i < necfg; i++)
            if (ecfg[i].typeK == ecfg_asked) return reply(data, len, &ecfg[i], sizeof ecfg[i]);
        return dev_fail(E_NODATA, "No e-receipt settings of type %d", ecfg_asked);
    case 81: {
        NEED(ServerInfo)
        int i = 0;
        while (i < nservers && servers[i].type != p->type) i++;
        if (i == 16) return dev_fail(E_FULL, "No room for more servers");
        servers[i] = *p;
        nservers += i == nservers;
        return 0;
    }
    case 65: { NEED(ServerInfo) server_asked = p->type; return 0; }
    case 66:
        for (int i = 0; i < nservers; i++)
            if (servers[i].type == server_asked) return reply(data, len, &servers[i], sizeof servers[i]);
        return dev_fail(E_NODATA, "No server address of type %d", server_asked);
    case 72: {
        EreceiptStatus r = { ereceipt_status, ereceipt_status ? ereceipt_number : 0 };
        return reply(data, len, &r, sizeof r);
    }
    }
    return drv_fail(E_COMMAND, "Unknown command");
}

/* ------------------------------------------------------------------ exports */

int ndrv_ioctrl(int id, void *data, int len, int flags)
{
    int r;
    if (!inited) r = drv_fail(E_NOINIT, "Driver not initialised");
    /* the last error (10, 11) is the driver's own, so it can be read without a port */
    else if (!port_open && id != 10 && id != 11) r = drv_fail(E_NOPORT, "Port not open");
    else r = command(id, data, len);
    if (!is_status(id)) {
        last_cmd_ok = r == 0;
        if (r == 0) err_dev = err_drv = 0;
    }
    log_line("ndrv_ioctrl id=%d len=%d flags=%d result=%d", id, len, flags, r);
    return r;
}

int ndrv_init(int devType)
{
    inited = 1;
    if (!started) started = time(NULL);
    log_line("ndrv_init devType=%d result=0", devType);
    return 0;
}

int ndrv_enable_log(const char *dir)
{
    if (!dir) return -1;
    snprintf(log_path, sizeof log_path, "%s/%s", dir, LOG_FILE);
    FILE *f = fopen(log_path, "a");
    if (!f) return -1;
    fclose(f);
    log_on = 1;
    log_line("ndrv_enable_log dir=%s result=0", dir);
    return 0;
}

int ndrv_disable_log(void)
{
    log_line("ndrv_disable_log result=0");
    log_on = 0;
    return 0;
}

int ndrv_log_msg(const char *msg, int len)
{
    if (!msg || len < 0) return -1;
    log_line("msg: %.*s", (int)strnlen(msg, len), msg);
    return 0;
}

static int open_port(const char *fn, const char *desc)
{
    int r = 0;
    if (!inited) r = drv_fail(E_NOINIT, "Driver not initialised");
    else {
        port_open = 1;
        SET(port_desc, "%s", desc);
    }
    log_line("%s %s result=%d", fn, desc, r);
    return r;
}

int ndrv_open_serial(const char *name, int baudrate, int thread)
{
    char d[200];
    SET(d, "port=%s baudrate=%d thread=%d", name ? name : "", baudrate, thread);
    return open_port("ndrv_open_serial", d);
}

int ndrv_open_serial_ex(const SerialPortParameters *p)
{
    char d[200];
    SET(d, "port=%.*s baudrate=%d", F(p->com_name), p->BaudRate);
    return open_port("ndrv_open_serial_ex", d);
}

int ndrv_open_tcpip(const char *host, int port)
{
    char d[200];
    SET(d, "host=%s port=%d", host ? host : "", port);
    return open_port("ndrv_open_tcpip", d);
}

int ndrv_open_tcpip_ex(const TCPIPPortParameters *p)
{
    char d[200];
    SET(d, "host=%.*s port=%d", F(p->host), p->port);
    return open_port("ndrv_open_tcpip_ex", d);
}

int ndrv_close(void)
{
    int r = port_open ? 0 : drv_fail(E_NOPORT, "Port not open");
    port_open = 0;
    log_line("ndrv_close %s result=%d", port_desc, r);
    return r;
}

int ndrv_get_last_error(LastError *e)
{
    if (!e) return -1;
    memset(e, 0, sizeof *e);
    e->errorCodeFromDevice = err_dev;
    e->errorCodeFromDriver = err_drv;
    SET(e->errorDescriptionDevice, "%s", err_dev_text);
    SET(e->errorDescriptionDriver, "%s", err_drv_text);
    fill_dle(&e->dle);
    fill_dle2(&e->dle2);
    fill_enq(&e->enq);
    log_line("ndrv_get_last_error device=%d driver=%d result=0", err_dev, err_drv);
    return 0;
}
