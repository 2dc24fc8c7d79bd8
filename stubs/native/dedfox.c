/* Stand-in for dedfox.dll, the DBF engine that DAO.Transcod.TransCod calls, which cannot be had
 * here. It holds only the calls TransCod makes: one handle a table, index tags whose key is the
 * tag's expression (UPPER(FIELD) terms joined by "+", each field at its full width) evaluated on
 * each record, a dBase III .dbf file read into memory, the active order, a seek on a key prefix
 * and the current record's field text. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_OBJECTS 64
#define MAX_TAGS 16
#define MAX_TERMS 8

typedef struct {
    char name[11];
    int offset, length;
} Field;

typedef struct {
    char name[32];
    char terms[MAX_TERMS][11];
    int nterms, descend;
} Tag;

typedef struct {
    unsigned char *data;
    int nrecords, header_length, record_length, nfields;
    Field *fields;
    Tag tags[MAX_TAGS];
    int ntags, active;
    int *order;         /* record numbers in the active tag's key order */
    char **keys;        /* key of each record for the active tag */
    int current;        /* current record, -1 when none */
    char field_text[256];
} DbfObj;

static DbfObj *objects[MAX_OBJECTS];
static DbfObj *sorting;

static DbfObj *get(int h)
{
    return h > 0 && h < MAX_OBJECTS ? objects[h] : NULL;
}

static Field *find_field(DbfObj *o, const char *name)
{
    int i;
    for (i = 0; i < o->nfields; i++)
        if (strcasecmp(o->fields[i].name, name) == 0)
            return &o->fields[i];
    return NULL;
}

static unsigned char *record(DbfObj *o, int n)
{
    return o->data + o->header_length + (size_t)n * o->record_length;
}

static void free_order(DbfObj *o)
{
    int i;
    if (o->keys != NULL)
        for (i = 0; i < o->nrecords; i++)
            free(o->keys[i]);
    free(o->keys);
    free(o->order);
    o->keys = NULL;
    o->order = NULL;
}

static int compare_records(const void *a, const void *b)
{
    int ra = *(const int *)a, rb = *(const int *)b;
    int c = strcmp(sorting->keys[ra], sorting->keys[rb]);
    if (sorting->tags[sorting->active].descend)
        c = -c;
    return c != 0 ? c : ra - rb;
}

/* Builds the keys of the active tag and sorts the records by them. */
static void build_order(DbfObj *o)
{
    int n, t;
    free_order(o);
    o->current = -1;
    if (o->data == NULL || o->active < 0)
        return;
    o->order = malloc(sizeof(int) * (o->nrecords + 1));
    o->keys = calloc(o->nrecords + 1, sizeof(char *));
    for (n = 0; n < o->nrecords; n++) {
        size_t length = 0;
        o->order[n] = n;
        for (t = 0; t < o->tags[o->active].nterms; t++) {
            Field *f = find_field(o, o->tags[o->active].terms[t]);
            length += f != NULL ? f->length : 0;
        }
        o->keys[n] = calloc(length + 1, 1);
        for (t = 0, length = 0; t < o->tags[o->active].nterms; t++) {
            Field *f = find_field(o, o->tags[o->active].terms[t]);
            int i;
            for (i = 0; f != NULL && i < f->length; i++)
                o->keys[n][length++] = (char)toupper(record(o, n)[f->offset + i]);
        }
    }
    sorting = o;
    qsort(o->order, o->nrecords, sizeof(int), compare_records);
}

int NewDbfObj(void)
{
    int h;
    for (h = 1; h < MAX_OBJECTS; h++)
        if (objects[h] == NULL) {
            objects[h] = calloc(1, sizeof(DbfObj));
            objects[h]->active = -1;
            objects[h]->current = -1;
            return h;
        }
    return 0;
}

void DeleteDbfObj(int h)
{
    DbfObj *o = get(h);
    if (o == NULL)
        return;
    free_order(o);
    free(o->data);
    free(o->fields);
    free(o);
    objects[h] = NULL;
}

/* The expression is UPPER(FIELD) terms joined by "+". */
int ObjAddTag(int h, const char *tag, const char *expression, int unique, int descend)
{
    DbfObj *o = get(h);
    Tag *t;
    const char *p = expression;
    (void)unique;
    if (o == NULL || o->ntags == MAX_TAGS)
        return 0;
    t = &o->tags[o->ntags];
    memset(t, 0, sizeof *t);
    strncpy(t->name, tag, sizeof t->name - 1);
    t->descend = descend;
    while (*p != '\0' && t->nterms < MAX_TERMS) {
        const char *open = strchr(p, '('), *close = open != NULL ? strchr(open, ')') : NULL;
        size_t length;
        if (close == NULL)
            return 0;
        length = (size_t)(close - open - 1) < 10 ? (size_t)(close - open - 1) : 10;
        memcpy(t->terms[t->nterms++], open + 1, length);
        p = close + 1;
        if (*p == '+')
            p++;
    }
    o->ntags++;
    return 1;
}

/* Opens a dBase III file: 32-byte header, 32-byte field descriptors ended by 0x0D, then the
 * records, each a deletion flag and the fields at fixed widths. */
int ObjUse(int h, const char *file)
{
    DbfObj *o = get(h);
    FILE *f;
    long size;
    int i, offset = 1;
    if (o == NULL || (f = fopen(file, "rb")) == NULL)
        return 0;
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    fseek(f, 0, SEEK_SET);
    free(o->data);
    o->data = malloc(size > 0 ? size : 1);
    if (size < 32 || fread(o->data, 1, size, f) != (size_t)size) {
        fclose(f);
        return 0;
    }
    fclose(f);
    o->nrecords = o->data[4] | o->data[5] << 8 | o->data[6] << 16 | o->data[7] << 24;
    o->header_length = o->data[8] | o->data[9] << 8;
    o->record_length = o->data[10] | o->data[11] << 8;
    if ((long)o->header_length + (long)o->nrecords * o->record_length > size)
        o->nrecords = o->record_length > 0 ? (int)((size - o->header_length) / o->record_length) : 0;
    free(o->fields);
    o->fields = calloc((o->header_length - 32) / 32 + 1, sizeof(Field));
    o->nfields = 0;
    for (i = 32; i + 32 <= o->header_length && o->data[i] != 0x0D; i += 32) {
        Field *field = &o->fields[o->nfields++];
        memcpy(field->name, o->data + i, 10);
        field->offset = offset;
        field->length = o->data[i + 16];
        offset += field->length;
    }
    build_order(o);
    return 1;
}

int ObjSetTag(int h, const char *tag)
{
    DbfObj *o = get(h);
    int t;
    if (o == NULL)
        return 0;
    for (t = 0; t < o->ntags; t++)
        if (strcasecmp(o->tags[t].name, tag) == 0) {
            o->active = t;
            build_order(o);
            return 1;
        }
    return 0;
}

/* Positions on the first record, in the active key order, whose key starts with value; deleted
 * records are passed over. */
int ObjSeek(int h, const char *value)
{
    DbfObj *o = get(h);
    size_t length = strlen(value);
    int i;
    if (o == NULL || o->order == NULL)
        return 0;
    o->current = -1;
    for (i = 0; i < o->nrecords; i++) {
        int n = o->order[i];
        if (strncmp(o->keys[n], value, length) == 0 && record(o, n)[0] != '*') {
            o->current = n;
            return 1;
        }
    }
    return 0;
}

/* The current record's field text as stored in the file, NUL-terminated. */
const char *ObjFieldGet(int h, const char *name)
{
    DbfObj *o = get(h);
    Field *f;
    if (o == NULL)
        return "";
    o->field_text[0] = '\0';
    if (o->current < 0 || (f = find_field(o, name)) == NULL)
        return o->field_text;
    {
        int length = f->length < (int)sizeof o->field_text - 1 ? f->length : (int)sizeof o->field_text - 1;
        memcpy(o->field_text, record(o, o->current) + f->offset, length);
        o->field_text[length] = '\0';
    }
    return o->field_text;
}
