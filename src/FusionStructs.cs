using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FusionSharp
{
/// <summary>
/// Maps the runtime's object header field by field; the order and field sizes must match native
/// memory exactly, since pointers to it are read directly.
/// </summary>
public struct headerObject
{
    public short hoNumber;
    public short hoNextSelected;
    public int hoSize;
    public unsafe LPRH* hoAdRunHeader;
    public unsafe headerObject* hoAddress;
    public short hoHFII;
    public short hoOi;
    public short hoNumPrev;
    public short hoNumNext;
    public short hoType;
    public short hoCreationId;
    public unsafe void* hoOiList;
    public unsafe int* hoEvents;
    public uint hoFree0;
    public unsafe byte* hoPrevNoRepeat;
    public unsafe byte* hoBaseNoRepeat;
    public int hoMark1;
    public int hoMark2;
    public unsafe byte* hoMT_NodeName;
    public int hoEventNumber;	//Permet de referencez tous les events du meme type
    public int hoFree2;
    public unsafe OC* hoCommon;				// Adresse des donnees communes
    public int hoCalculX;
    public int hoX;				// Coordonnees de l'objet
    public int hoCalculY;
    public int hoY;
    public int hoImgXSpot;		// Spot de l'image
    public int hoImgYSpot;
    public int hoImgWidth;		// Dimensions de l'objet
    public int hoImgHeight;
    public RECT hoRect;			// RECT de la zone environnante de l'objet dans un viewport
    public int hoOEFlags;		// Same as ocOEFlags
    public UInt16 hoFlags;			// Flags
    public byte hoSelectedInOR;	// Numero selectionne, valide si oEEvents->selectFlag & OEEF_XXX
    public byte hoFree;
    public int hoOffsetValue;	// Decalage de la zone de valeurs
    public byte hoLayer;				// Layer dans laquelle est affiche l'objet
    public unsafe void* hoHandleRoutine;
    public unsafe void* hoModifRoutine;
    public unsafe void* hoDisplayRoutine;
    public short hoLimitFlags;		// Utilise par les limites
    public short hoNextQuickDisplay;	// Objet suivant a afficher
    public saveRect hoBackSave;		// Zone sous l'objet (cf. ci-dessous)
    public unsafe void* hoCurrentParam;		// Valide uniquement pendant les evenements des objets / entre deux conditions
    public int hoOffsetToWindows;
    public int hoIdentifier;
}

/// <summary>
/// The saved area under an object: the pixel data and the rectangle it came from.
/// </summary>
public struct saveRect
{
    unsafe byte* pData;
    RECT rc;
}

/// <summary>
/// The fixed header at the start of every event table; parameter words come right after it, with no
/// padding between.
/// </summary>
public struct infosEventsV2
{
    public short code;
    public short flags;
    public short nParams;
}

/// <summary>
/// The fields are private and only reserve space, so that what follows lines up with native memory.
/// </summary>
public struct OI
{
    ObjInfoHeader oiHdr;	// Numero de l'object info
    unsafe byte* oiName;	// Nom de l'objet
    unsafe OC* oiOC;	// Optional common structure
    int oiFileOffset; //Pour OiFile
    int oiLoadFlags; //Pour le loading
    short oiLoadCount;		// Nb d'objets avec ce OI au chargement
    short oiCount;	// Nb objets
}

public struct ObjInfoHeader
{
    short oiHandle;
    short oiType;
    short oiFlags;
    short oiReserved;
    int oiInkEffect;
    int oiInkEffectParam;
}

/// <summary>
/// Every field fills a slot in the native layout even when nothing reads it; removing one shifts
/// all later fields.
/// </summary>
public struct OC
{					// Common structure (les extensions en premier !)
    int ocDWSize;				// Taille de la structure
    short ocMovements;			// Mouvements de l'objet
    short ocAnimations;			// Animations de l'objet
    short ocVersion;				// Version de l'objet
    short ocCounter;				// Compteur de l'objet
    short ocData;				// Raw data
    short ocFree;
    int ocOEFlags;
    unsafe fixed short ocQualifiers[8];	// Qualifiers de l'objet
    short ocExtension;			// Extension de l'objet
    short ocValues;				// Nb max valeurs alterables
    short ocStrings;				// Nb max strings alterables
    short ocFlags2;
    short ocOEPrefs;
    int ocIdentifier;
    int ocBackColor;
    int ocFadeIn;
    int ocFadeOut;
    int ocValueNames;
    int ocStringNames;
}

public struct fpPlayerCtrls
{	// One playercontrol definition
    public unsafe fixed short pcCtrlType[4];		// pcCtrlType[i]=1 if control type i assigned to corresponding key
    public unsafe fixed short pcCtrlKeys[32];		// array of key definitions
}

/// <summary>
/// A bare pointer wrapped in a struct so that tables of native function addresses keep their
/// pointer size.
/// </summary>
public struct FusionBullshit_FunctionPointer
{
    public unsafe void* fPtr;
}

public struct kpxRunInfos
{		// Correspond aux infos de la structure EditInfos de l'application editeur (voir ebx.h)
    public unsafe int* conditions;		// Informations sur les conditions : numero, objinfo, parametres&offsets, added par 
    // l'editeur & routines
    public unsafe int* actions;			// idem
    public unsafe int* expressions;		// idem
    public short numOfConditions;
    public short numOfActions;
    public short numOfExpressions;
    public short editDataSize;		// Taille des donnees a garder pendant l'edition (en byte)
    public int editFlags;				// Flags divers pour l'editeur
    public byte windowProcPriority;	// Priorite dans la fenetre
    public byte free;
    public short editPrefs;			// Preferences du module
    public int identifier;			// Identificateur unique si extension d'anti-piratage
    public short version;				// Numero de version de l'objet
}

/// <summary>
/// Pairs the menu and string ids with an event header; the parameter words follow in memory.
/// </summary>
public struct eventInformations2
{
    public short menu;
    public short str;
    public infosEventsV2 infos;
}

/// <summary>
/// Private fields are kept only for their size, so that the public fields that follow land at the
/// right offsets.
/// </summary>
public struct runHeader2
{
    int rh2OldPlayer;
    int rh2NewPlayer;
    int rh2InputMask;
    int rh2InputPlayers;
    byte rh2MouseKeys;
    byte rh2ActionLoop;
    byte rh2ActionOn;
    byte rh2EnablePick;
    int rh2EventCount;
    unsafe void* rh2EventQualPos;
    unsafe headerObject* rh2EventPos;
    unsafe void* rh2EventPosOiList;
    unsafe void* rh2EventPrev;
    unsafe void* rh2PushedEvents;
    unsafe byte* rh2PushedEventsTop;
    unsafe byte* rh2PushedEventsMax;
    int rh2NewPushedEvents;
    public int rh2ActionCount;
    public int rh2ActionLoopCount;
    public unsafe void* rh2ActionEndRoutine;
    public short rh2CreationCount;
    public short rh2EventType;
    //  Mouse
    public POINT rh2Mouse;
    public POINT rh2MouseClient;
    public short rh2CurrentClick;
    public short rh2Free2;
    //  SHUFFLE
    public unsafe headerObject** rh2ShuffleBuffer;	// Buffer de shuffle des object
    public unsafe headerObject** rh2ShufflePos;
    public int rh2ShuffleNumber;
    //  PAUSE
    POINT rh2MouseSave;
    int rh2PauseCompteur;	int rh2PauseTimer;	uint rh2PauseVbl;
    //  Diverses procédures TRAP d'exécution
    unsafe void* rh2LoopTraceProc;	// Appellé après chaque event
    unsafe void* rh2EventTraceProc;	// Appelle avant chaque event
}

public struct runHeader3
{
    ushort rh3Graine;
    ushort rh3Free;
    int rh3DisplayX;
    int rh3DisplayY;
    int rh3CurrentMenu;
    int rh3WindowSx;
    int rh3WindowSy;
    short rh3CollisionCount;
    byte rh3DoStop;
    byte rh3Scrolling;
    int rh3Panic;
    int rh3PanicBase;
    int rh3PanicPile;
    int rh3XMinimum;
    int rh3YMinimum;
    int rh3XMaximum;
    int rh3YMaximum;
    int rh3XMinimumKill;
    int rh3YMinimumKill;
    int rh3XMaximumKill;
    int rh3YMaximumKill;
}

/// <summary>
/// Only the head of the runtime's block, up to the routine table that the SDK calls; nothing reads
/// past it, so the rest is left out.
/// </summary>
public struct runHeader4
{
    unsafe kpj* rh4KpxJumps;
    short rh4KpxNumOfWindowProcs;
    short rh4Free;
    rh4WindowProcTable rh4KpxWindowProc;
    public rh4FunctionTable rh4KpxFunctions;
}

/// <summary>
/// 96 pointer-sized entries, so that 64-bit addresses fit.
/// </summary>
[InlineArray(96)]
public struct rh4WindowProcTable
{
    FusionBullshit_FunctionPointer entry;
}

/// <summary>
/// 32 pointer-sized runtime routines, indexed by routine number.
/// </summary>
[InlineArray(32)]
public struct rh4FunctionTable
{
    FusionBullshit_FunctionPointer entry;
}

/// <summary>
/// Extension run data starts with the object header, so an LPRDATA pointer can be read as the
/// header.
/// </summary>
public struct LPRDATA
{
    public headerObject rHo;
}

/// <summary>
/// name is a fixed 64-byte inline buffer and not a pointer, so the structure's size depends on it.
/// </summary>
public struct LPFL
{
    unsafe byte* next;
    public unsafe fixed byte name[64];
    short flags;
    int index;
}

public struct AppHeader
{
    public int gaSize;
    public short gaFlags;
    public short gaNewFlags;
    public short gaMode;
    public short gaOtherFlags;
    public short gaCxWin;
    public short gaCyWin;
    public int gaScoreInit;
    public int gaLivesInit;
    public PlayerCtrls gaPlayerCtrls;
    public int gaBorderColour;
    public int gaNbFrames;
    public int gaFrameRate;
    public byte gaMDIWindowMenu;
    public unsafe fixed byte gaFree[3];
}

public struct AppMiniHeader
{
    public int gaDWType;
    public short gaVersion;
    public short gaSubVersion;
    public int gaPrdVersion;
    public int gaPrdBuild;
}

/// <summary>
/// Must match the native application structure byte for byte; the fixed arrays are inline, so their
/// lengths set the offsets of everything after them.
/// </summary>
public struct CRunApp
{
    public AppMiniHeader m_miniHdr;
    public AppHeader m_hdr;

    public unsafe byte* m_name;
    public unsafe byte* m_appFileName;
    public unsafe byte* m_editorFileName;
    public unsafe byte* m_copyright;
    public unsafe byte* m_aboutText;
    public unsafe byte* m_targetFileName;
    public unsafe byte* m_tempPath;
    public int m_file;
    uint m_startOffset;
    unsafe byte* m_doc;
    unsafe byte* m_icon16x16x8;
    unsafe void* m_iconNew;
    unsafe void* m_hRunMenu;
    unsafe byte* m_accels;
    unsafe byte* m_pMenuTexts;
    unsafe byte* m_pMenuImages;
    unsafe MenuHdr* m_pMenu;
    int m_frameMaxIndex;
    int m_frameMaxHandle;
    unsafe short* m_frame_handle_to_index;
    unsafe int* m_frameOffset;
    unsafe byte** m_framePasswords;
    int m_nbKpx;
    unsafe void* m_kpxTab;
    unsafe TABKPT* m_kpxDataTable;
    int m_nbMvx;
    unsafe void* m_mvxTable;
    unsafe fixed int m_eltFileName[4];
    unsafe fixed int m_hfElt[4];
    uint m_eltBaseOff;
    unsafe fixed short m_nbEltOff[4];
    unsafe fixed int m_adTabEltOff[4];
    unsafe fixed short m_nbEltMemToDisk[4];
    unsafe fixed int m_EltMemToDisk[4];
    unsafe fixed int m_EltDiskToMem[4];
    unsafe fixed short m_tabNbCpt[4];
    unsafe fixed int m_tabAdCpt[4];
    unsafe fixed uint m_binaryFiles[8];
    uint m_nImagesTemp;
    unsafe byte* m_pImagesTemp;
    public int m_oiMaxIndex;
    public int m_oiMaxHandle;
    public unsafe short* m_oi_handle_to_index;
    public unsafe OI** m_ois;
    public int m_oiFranIndex;
    public int m_oiExtFranIndex;
    public unsafe CRunApp* m_pParentApp;
    public unsafe void* m_pSubAppObject;
    public uint m_dwSubAppOptions;
    /// <summary>
    /// A C# bool field takes one byte in a struct, which affects the offsets of the fields after
    /// it.
    /// </summary>
    public bool m_bSubAppIsVisible;
    public unsafe void* m_hSubAppIcon;
    public int m_cx;
    public int m_cy;
    unsafe void* m_idAppli;
    int m_nDepth;
    unsafe cSurface* m_protoLogScreen;
    HWND m_hEditWin;
    unsafe void* m_idEditWin;
    public unsafe CRunFrame* m_Frame;
    public int m_bResizeTimer;
    public int m_refTime;
    public int m_appRunningState;
    public int m_startFrame;
    public int m_nextFrame;
    public int m_nCurrentFrame;
    public bool m_bWakeUp;
    public short m_oldFlags;
    public short m_appRunFlags;
    public bool m_bPlayFromMsgProc;
    public unsafe CDebugger* m_pDebugger;
    public int m_depthFullScreen;
    public WINDOWPLACEMENT m_sWndPlacement;
    public int m_oldCxMax;
    public int m_oldCyMax;
    public unsafe cSurface* m_pFullScreenSurface;
    public bool m_bSharePlayerCtrls;
    public bool m_bShareLives;
    public bool m_bShareScores;
    public bool m_bShareGlobalValues;
    public bool m_bShareGlobalStrings;
    public fpPlayerCtrls m_pPlayerCtrls;
    public unsafe int* m_pLives;
    public unsafe int* m_pScores;
    public unsafe byte* m_pGlobalValuesInit;
    public int m_nGlobalValues;
    public unsafe CValue* m_pGlobalValues;
    public unsafe byte* m_pFree;
    public unsafe byte* m_pGlobalValueNames;
    public unsafe byte* m_pGlobalStringInit;
    public int m_nGlobalStrings;
    public unsafe byte** m_pGlobalString;
    public unsafe byte* m_pGlobalStringNames;
    public unsafe byte* m_AdGO;
    /// <summary>
    /// 38 inline shorts, one per entry in the native table.
    /// </summary>
    public unsafe fixed short m_NConditions[38];
    unsafe byte* m_pExtMusicFile;
    public unsafe fixed int m_pExtSampleFile[32];

    int m_nInModalLoopCount;
    unsafe byte* m_pPlayerNames;
    int m_dwColorCache;
    unsafe byte* m_pVtz4Opt;
    int m_dwVtz4Chk;
    unsafe byte* m_pLoadFilename;
    int m_saveVersion;
    bool m_bLoading;
}

public struct CValue
{
    public int type;
    public int paddle;
    public int val;
}

/// <summary>
/// Runtime header; rh2, rh3 and rh4 are embedded by value, so their sizes move every field after
/// them.
/// </summary>
public struct LPRH
{
    unsafe void* rhIdEditWin;
    unsafe void* rhIdMainWin;
    unsafe void* rhIdAppli;
    HWND rhHEditWin;
    HWND rhHMainWin;
    HWND rhHTopLevelWnd;
    public unsafe CRunApp* rhApp;
    unsafe CRunFrame* rhFrame;
    int rhJoystickPatch;
    byte rhFree10;
    byte rhFree12;
    byte rhNPlayers;
    byte rhMouseUsed;
    short rhGameFlags;
    short rhFree;
    int rhPlayer;
    short rhQuit;
    short rhQuitBis;
    int rhFree11;
    int rhQuitParam;
    int rhNObjects;
    int rhMaxObjects;
    int rhFree0;
    int rhFree1;
    int rhFree2;
    int rhFree3;
    int rhNumberOi;
    unsafe void* rhOiList;
    public unsafe fixed int rhEvents[8];
    unsafe int* rhEventLists;
    unsafe int* rhFree8;
    unsafe int* rhEventAlways;
    unsafe void* rhPrograms;
    unsafe void* rhLimitLists;
    unsafe void* rhQualToOiList;
    int rhSBuffers;
    unsafe byte* rhBuffer;
    unsafe byte* rhFBuffer;
    unsafe byte* rhBuffer1;
    unsafe byte* rhBuffer2;
    int rhLevelSx;
    int rhLevelSy;
    int rhWindowX;
    int rhWindowY;
    uint rhVBLDeltaOld;
    uint rhVBLObjet;
    uint rhVBLOld;
    int free10;
    short rhMT_VBLStep;
    short rhMT_VBLCount;
    int rhMT_MoveStep;
    int rhLoopCount;
    uint rhTimer;
    uint rhTimerOld;
    uint rhTimerDelta;
    unsafe void* rhEventGroup;
    int rhCurCode;
    short rhCurOi;
    short rhFree4;
    /// <summary>
    /// Two inline ints that the runtime uses for the current event's parameters.
    /// </summary>
    public unsafe fixed int rhCurParam[2];
    short rhCurObjectNumber;
    short rh1stObjectNumber;
    int rhOiListPtr;
    short rhObListNext;
    short rhDestroyPos;
    int rhFree5;
    int rhFree6;
    public runHeader2 rh2;
    public runHeader3 rh3;
    public runHeader4 rh4;
    unsafe int* rhDestroyList;
    int rhDebuggerCommand;
    public unsafe fixed byte rhDebuggerBuffer[256];
    unsafe byte* rhDbOldHO;
    short rhDbOldId;
    short rhFree7;
    unsafe void* rhObjectList;
}

/// <summary>
/// A window handle is kept as a single pointer-sized field so it takes the same space as the native
/// handle.
/// </summary>
public struct HWND
{ public unsafe int* dataInside; };

/// <summary>
/// Only ever used behind pointers, so they need no fields.
/// </summary>
public struct CRunFrame
{
};

public struct cSurface
{
};

public struct CDebugger
{
};

public struct LPEDATA
{
    public extHeader eHeader;
};

public struct extHeader
{
    public int extSize;
    public int extMaxSize;
    public int extVersion;
    public unsafe int* extID;
    public unsafe int* extPrivateData;
};

public struct MenuHdr
{
    int mhHdrSize;
    int mhMenuOffset;
    int mhMenuSize;
    int mhAccelOffset;
    int mhAccelSize;
};

public struct TABKPT
{
    public kpj number1;
    public kpj number2;
};

/// <summary>
/// Runtime entry points in native order, followed by the kpxRunInfos block; adding or reordering
/// entries changes every offset.
/// </summary>
public struct kpj
{
    FusionBullshit_FunctionPointer CreateRunObject;
    FusionBullshit_FunctionPointer DestroyRunObject;
    FusionBullshit_FunctionPointer HandleRunObject;
    FusionBullshit_FunctionPointer DisplayRunObject;
    FusionBullshit_FunctionPointer GetRunObjectSurface;
    FusionBullshit_FunctionPointer ReInitRunObject;
    FusionBullshit_FunctionPointer PauseRunObject;
    FusionBullshit_FunctionPointer ContinueRunObject;
    FusionBullshit_FunctionPointer PrepareToSave;
    FusionBullshit_FunctionPointer PrepareToSave2;
    FusionBullshit_FunctionPointer GetRunObjectDataSize;
    FusionBullshit_FunctionPointer SaveBackground;
    FusionBullshit_FunctionPointer RestoreBackground;
    FusionBullshit_FunctionPointer ChangeRunData;
    FusionBullshit_FunctionPointer KillBackground;
    FusionBullshit_FunctionPointer GetZoneInfo;
    FusionBullshit_FunctionPointer GetDebugTree;
    FusionBullshit_FunctionPointer GetDebugItem;
    FusionBullshit_FunctionPointer EditDebugItem;
    FusionBullshit_FunctionPointer GetRunObjectFont;
    FusionBullshit_FunctionPointer SetRunObjectFont;
    FusionBullshit_FunctionPointer GetRunObjectTextColor;
    FusionBullshit_FunctionPointer SetRunObjectTextColor;
    FusionBullshit_FunctionPointer GetRunObjectWindow;
    FusionBullshit_FunctionPointer GetRunObjectCollisionMask;
    FusionBullshit_FunctionPointer SaveRunObject;
    FusionBullshit_FunctionPointer LoadRunObject;
    kpxRunInfos infos;
};

public struct POINT
{
    public int x;
    public int y;
};

public struct RECT
{
    public int left;
    public int top;
    public int right;
    public int bottom;
};

public struct WINDOWPLACEMENT
{
    int length;
    int flags;     int showCmd;
    POINT ptMinPosition;	
	POINT ptMaxPosition;	
	RECT rcNormalPosition;	
};

/// <summary>
/// Same layout as fpPlayerCtrls: four control types, then 32 key definitions.
/// </summary>
public unsafe struct PlayerCtrls
{
    public fixed short pcCtrlType[4];
    public fixed short pcCtrlKeys[32];
};

public unsafe struct Fusion_ControlBullshit
{
    public fixed short data[8];
};
}
