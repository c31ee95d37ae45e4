// The native library that ZalreDor.ID3 loads as "id3lib": built with g++ into libid3lib.so and
// linked with Debian's libid3 (id3lib 3.8.3), through which every other id3lib C function the
// library calls resolves. It adds what the served id3lib lacks or gets wrong, handing on to
// libid3's C++ API for the real work:
// - ID3Tag_GetMp3HeaderInfo, which libid3 does not export;
// - ID3Tag_AddFrames over an array of frame pointers, where libid3's reads an array of frames;
// - ID3Tag_FindFrameWithUNICODE, which crashes on ISO-8859-1 fields and misses UTF-16 ones;
// - ID3Field_GetUNICODEItem, which copies the item but returns 0;
// - ID3Field_SetUNICODE, ID3Field_AddUNICODE and ID3Field_GetUNICODE, which copy the caller's
//   UTF-16 chars as they stand, where libid3 keeps that text big-endian;
// - ID3Field_Clear, which leaves a text field's item count, so that Add appends after it;
// - definitions of the ID3v2.4 text frames TDRL, TDTG, TMOO and TSST, which libid3 has none of,
//   by answering its own lookups ID3_FindFrameDef and ID3_FindFrameID for them.
#include <dlfcn.h>
#include <string.h>
#include <vector>
// id3.h declares libid3's own ID3Tag_AddFrames, which this library replaces with another form.
#define ID3Tag_AddFrames ID3Tag_AddFramesOfLibid3
#include <id3.h>
#undef ID3Tag_AddFrames
#include <id3/tag.h>

// libid3's frame definition, as its ID3_FindFrameDef returns it (32 bytes on x86-64).
struct ID3_FieldDef;
struct ID3_FrameDef
{
	ID3_FrameID id;
	char shortTextID[3 + 1];
	char longTextID[4 + 1];
	bool tagDiscard;
	bool fileDiscard;
	const ID3_FieldDef* fields;
	const char* description;
};

typedef const ID3_FrameDef* (*FindFrameDefFn)(ID3_FrameID);
typedef ID3_FrameID (*FindFrameIDFn)(const char*);

// libid3's own lookups, found past this library.
static const ID3_FrameDef* LibFindFrameDef(ID3_FrameID id)
{
	static FindFrameDefFn next = (FindFrameDefFn) dlsym(RTLD_NEXT, "_Z16ID3_FindFrameDef11ID3_FrameID");
	return next(id);
}

static ID3_FrameID LibFindFrameID(const char* id)
{
	static FindFrameIDFn next = (FindFrameIDFn) dlsym(RTLD_NEXT, "_Z15ID3_FindFrameIDPKc");
	return next(id);
}

// The added frames are text frames, with the fields of the title frame.
static const int NUM_ADDED_DEFS = 4;

static const ID3_FrameDef* AddedDefs()
{
	static const ID3_FieldDef* text = LibFindFrameDef(ID3FID_TITLE)->fields;
	static const ID3_FrameDef defs[NUM_ADDED_DEFS] =
	{
		{ ID3FID_RELEASETIME, "", "TDRL", false, false, text, "Release time" },
		{ ID3FID_TAGGINGTIME, "", "TDTG", false, false, text, "Tagging time" },
		{ ID3FID_MOOD, "", "TMOO", false, false, text, "Mood" },
		{ ID3FID_SETSUBTITLE, "", "TSST", false, false, text, "Set subtitle" }
	};
	return defs;
}

const ID3_FrameDef* ID3_FindFrameDef(ID3_FrameID id)
{
	for (int i = 0; i < NUM_ADDED_DEFS; i++)
	{
		if (AddedDefs()[i].id == id)
		{
			return &AddedDefs()[i];
		}
	}
	return LibFindFrameDef(id);
}

ID3_FrameID ID3_FindFrameID(const char* id)
{
	for (int i = 0; i < NUM_ADDED_DEFS; i++)
	{
		if (strcmp(AddedDefs()[i].longTextID, id) == 0)
		{
			return AddedDefs()[i].id;
		}
	}
	return LibFindFrameID(id);
}

// libid3 keeps UTF-16 text big-endian; the caller's chars are this machine's. The same turn
// goes either way.
static unicode_t BigEndian(unicode_t ch)
{
	const unsigned char* bytes = (const unsigned char*) &ch;
	return (unicode_t) ((bytes[0] << 8) | bytes[1]);
}

// The caller's NUL-ended text, turned for libid3, with its NUL.
static std::vector<unicode_t> BigEndianText(const unicode_t* data)
{
	std::vector<unicode_t> text;
	do
	{
		text.push_back(BigEndian(*data));
	}
	while (*data++ != 0);
	return text;
}

extern "C"
{
	const Mp3_Headerinfo* ID3Tag_GetMp3HeaderInfo(ID3Tag* tag)
	{
		return tag ? ((const ID3_Tag*) tag)->GetMp3HeaderInfo() : NULL;
	}

	// The tag gets a copy of each frame, as ID3Tag_AddFrame gives it, so the frames stay the
	// caller's. The result is 4 bytes, as the C# bool is marshalled.
	int ID3Tag_AddFrames(ID3Tag* tag, const ID3Frame** frames, unsigned int num)
	{
		if (tag == NULL || frames == NULL)
		{
			return false;
		}
		for (unsigned int i = 0; i < num; i++)
		{
			ID3Tag_AddFrame(tag, frames[i]);
		}
		return true;
	}

	// The first frame of that ID whose field holds that text in UTF-16.
	ID3Frame* ID3Tag_FindFrameWithUNICODE(const ID3Tag* tag, ID3_FrameID id, ID3_FieldID fld, const unicode_t* data)
	{
		if (tag == NULL || data == NULL)
		{
			return NULL;
		}
		std::vector<unicode_t> wanted = BigEndianText(data);
		size_t length = wanted.size() - 1;
		ID3TagIterator* iter = ID3Tag_CreateIterator((ID3Tag*) tag);
		ID3Frame* frame;
		while ((frame = ID3TagIterator_GetNext(iter)) != NULL)
		{
			if (ID3Frame_GetID(frame) != id)
			{
				continue;
			}
			// Only a UTF-16 text field has raw Unicode text.
			const ID3_Field* field = ((ID3_Frame*) frame)->GetField(fld);
			const unicode_t* text = field ? field->GetRawUnicodeText() : NULL;
			if (text != NULL && field->Size() == length * 2 && memcmp(text, &wanted[0], length * 2) == 0)
			{
				break;
			}
		}
		ID3TagIterator_Delete(iter);
		return frame;
	}

	// Copies item itemNum of a UTF-16 text list and returns the number of chars copied.
	size_t ID3Field_GetUNICODEItem(const ID3Field* field, unicode_t* buffer, size_t maxChars, size_t itemNum)
	{
		const ID3_Field* fld = (const ID3_Field*) field;
		const unicode_t* text = fld ? fld->GetRawUnicodeText() : NULL;
		if (text == NULL || buffer == NULL || itemNum >= fld->GetNumTextItems())
		{
			return 0;
		}
		// The items stand one after another, each ended by a NUL char but the last.
		size_t total = fld->Size() / 2;
		size_t pos = 0;
		for (size_t item = 0; item < itemNum; item++)
		{
			while (pos < total && text[pos] != 0)
			{
				pos++;
			}
			pos++;
		}
		size_t numChars = 0;
		while (pos + numChars < total && text[pos + numChars] != 0 && numChars < maxChars)
		{
			buffer[numChars] = BigEndian(text[pos + numChars]);
			numChars++;
		}
		if (numChars < maxChars)
		{
			buffer[numChars] = 0;
		}
		return numChars;
	}

	void ID3Field_SetUNICODE(ID3Field* field, const unicode_t* string)
	{
		if (field && string)
		{
			((ID3_Field*) field)->Set(&BigEndianText(string)[0]);
		}
	}

	void ID3Field_AddUNICODE(ID3Field* field, const unicode_t* string)
	{
		if (field)
		{
			((ID3_Field*) field)->Add(&BigEndianText(string)[0]);
		}
	}

	size_t ID3Field_GetUNICODE(const ID3Field* field, unicode_t* buffer, size_t maxChars)
	{
		size_t numChars = field ? ((const ID3_Field*) field)->Get(buffer, maxChars) : 0;
		for (size_t i = 0; i < numChars; i++)
		{
			buffer[i] = BigEndian(buffer[i]);
		}
		return numChars;
	}

	// Setting the empty text counts no items, where libid3's Clear leaves the count.
	void ID3Field_Clear(ID3Field* field)
	{
		ID3_Field* fld = (ID3_Field*) field;
		if (fld)
		{
			fld->Clear();
			if (fld->GetType() == ID3FTY_TEXTSTRING && fld->Size() == 0)
			{
				fld->Set("");
			}
		}
	}
}
