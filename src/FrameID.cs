namespace ZalreDor.ID3
{
	/// <summary>
	/// The frames that id3lib recognizes, as id3lib's ID3_FrameID numbers them.
	/// </summary>
	public enum FrameID
	{
		NOFRAME = 0,	// No known frame
		AUDIOCRYPTO,	// AENC: Audio encryption
		PICTURE,	// APIC: Attached picture
		AUDIOSEEKPOINT,	// ASPI: Audio seek point index
		COMMENT,	// COMM: Comments
		COMMERCIAL,	// COMR: Commercial frame
		CRYPTOREG,	// ENCR: Encryption method registration
		EQUALIZATION2,	// EQU2: Equalisation (2)
		EQUALIZATION,	// EQUA: Equalization
		EVENTTIMING,	// ETCO: Event timing codes
		GENERALOBJECT,	// GEOB: General encapsulated object
		GROUPINGREG,	// GRID: Group identification registration
		INVOLVEDPEOPLE,	// IPLS: Involved people list
		LINKEDINFO,	// LINK: Linked information
		CDID,	// MCDI: Music CD identifier
		MPEGLOOKUP,	// MLLT: MPEG location lookup table
		OWNERSHIP,	// OWNE: Ownership frame
		PRIVATE,	// PRIV: Private frame
		PLAYCOUNTER,	// PCNT: Play counter
		POPULARIMETER,	// POPM: Popularimeter
		POSITIONSYNC,	// POSS: Position synchronisation frame
		BUFFERSIZE,	// RBUF: Recommended buffer size
		VOLUMEADJ2,	// RVA2: Relative volume adjustment (2)
		VOLUMEADJ,	// RVAD: Relative volume adjustment
		REVERB,	// RVRB: Reverb
		SEEKFRAME,	// SEEK: Seek frame
		SIGNATURE,	// SIGN: Signature frame
		SYNCEDLYRICS,	// SYLT: Synchronized lyric/text
		SYNCEDTEMPO,	// SYTC: Synchronized tempo codes
		ALBUM,	// TALB: Album/Movie/Show title
		BPM,	// TBPM: BPM (beats per minute)
		COMPOSER,	// TCOM: Composer
		CONTENTTYPE,	// TCON: Content type
		COPYRIGHT,	// TCOP: Copyright message
		DATE,	// TDAT: Date
		ENCODINGTIME,	// TDEN: Encoding time
		PLAYLISTDELAY,	// TDLY: Playlist delay
		ORIGRELEASETIME,	// TDOR: Original release time
		RECORDINGTIME,	// TDRC: Recording time
		RELEASETIME,	// TDRL: Release time
		TAGGINGTIME,	// TDTG: Tagging time
		INVOLVEDPEOPLE2,	// TIPL: Involved people list
		ENCODEDBY,	// TENC: Encoded by
		LYRICIST,	// TEXT: Lyricist/Text writer
		FILETYPE,	// TFLT: File type
		TIME,	// TIME: Time
		CONTENTGROUP,	// TIT1: Content group description
		TITLE,	// TIT2: Title/songname/content description
		SUBTITLE,	// TIT3: Subtitle/Description refinement
		INITIALKEY,	// TKEY: Initial key
		LANGUAGE,	// TLAN: Language(s)
		SONGLEN,	// TLEN: Length
		MUSICIANCREDITLIST,	// TMCL: Musician credits list
		MEDIATYPE,	// TMED: Media type
		MOOD,	// TMOO: Mood
		ORIGALBUM,	// TOAL: Original album/movie/show title
		ORIGFILENAME,	// TOFN: Original filename
		ORIGLYRICIST,	// TOLY: Original lyricist(s)/text writer(s)
		ORIGARTIST,	// TOPE: Original artist(s)/performer(s)
		ORIGYEAR,	// TORY: Original release year
		FILEOWNER,	// TOWN: File owner/licensee
		LEADARTIST,	// TPE1: Lead performer(s)/Soloist(s)
		BAND,	// TPE2: Band/orchestra/accompaniment
		CONDUCTOR,	// TPE3: Conductor/performer refinement
		MIXARTIST,	// TPE4: Interpreted, remixed, or otherwise modified by
		PARTINSET,	// TPOS: Part of a set
		PRODUCEDNOTICE,	// TPRO: Produced notice
		PUBLISHER,	// TPUB: Publisher
		TRACKNUM,	// TRCK: Track number/Position in set
		RECORDINGDATES,	// TRDA: Recording dates
		NETRADIOSTATION,	// TRSN: Internet radio station name
		NETRADIOOWNER,	// TRSO: Internet radio station owner
		SIZE,	// TSIZ: Size
		ALBUMSORTORDER,	// TSOA: Album sort order
		PERFORMERSORTORDER,	// TSOP: Performer sort order
		TITLESORTORDER,	// TSOT: Title sort order
		ISRC,	// TSRC: ISRC (international standard recording code)
		ENCODERSETTINGS,	// TSSE: Software/Hardware and settings used for encoding
		SETSUBTITLE,	// TSST: Set subtitle
		USERTEXT,	// TXXX: User defined text information
		YEAR,	// TYER: Year
		UNIQUEFILEID,	// UFID: Unique file identifier
		TERMSOFUSE,	// USER: Terms of use
		UNSYNCEDLYRICS,	// USLT: Unsynchronized lyric/text transcription
		WWWCOMMERCIALINFO,	// WCOM: Commercial information
		WWWCOPYRIGHT,	// WCOP: Copyright/Legal information
		WWWAUDIOFILE,	// WOAF: Official audio file webpage
		WWWARTIST,	// WOAR: Official artist/performer webpage
		WWWAUDIOSOURCE,	// WOAS: Official audio source webpage
		WWWRADIOPAGE,	// WORS: Official internet radio station homepage
		WWWPAYMENT,	// WPAY: Payment
		WWWPUBLISHER,	// WPUB: Official publisher webpage
		WWWUSER,	// WXXX: User defined URL link
		METACRYPTO,	// Encrypted meta frame (id3v2.2.x)
		METACOMPRESSION,	// Compressed meta frame (id3v2.2.1)
		LASTFRAMEID	// Last frame placeholder
	}
}
