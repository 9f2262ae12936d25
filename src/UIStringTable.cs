/*
 * Holds all of the game's user-facing UI text in one in-memory table, with one row per language,
 * and returns entries by numeric ID for whichever language is currently selected. The static
 * constructor selects English before any other member runs, the UILanguage property swaps the
 * selected row, and Get reads from that row. The selected language ID and the row cached for it
 * are the only state the members share, so every Get after a language change sees the new row.
 * Entries come back exactly as stored, inline <@...></@> tags and \n breaks included, for the
 * caller to render.
 */
namespace Mellavia
{
	/// <summary>
	/// The class is static, so one language choice holds for the whole program rather than per
	/// screen or per caller. No setup call is needed, because C# runs the static constructor before
	/// the first use of Get or UILanguage, so the first lookup already finds a row in place.
	/// Switching language is the only operation here that changes what Get returns. No member of
	/// this class writes to the table's contents after initialization.
	/// </summary>
	public static class UIStringTable
	{
		/// <summary>
		/// Cached reference to the row of textTable for the selected language, so Get needs a
		/// single index instead of two. It always refers to one of textTable's inner arrays. The
		/// static constructor sets it, and afterwards only the UILanguage setter replaces it, in
		/// the same step that changes currentLanguageId. Code that wants a language switch to show
		/// must keep calling Get rather than hold on to strings it fetched earlier.
		/// </summary>
		private static string[]		currentTable;
		/// <summary>
		/// Selected language, kept beside currentTable so the setter can tell whether a requested
		/// language is already active and skip the row swap. Its int value doubles as the outer
		/// index into textTable. It must therefore hold only a value that casts to an existing row:
		/// 0 for the English row or 1 for the Japanese row, given the order the table is laid out
		/// in.
		/// </summary>
		private static UILanguage	currentLanguageId;
		/// <summary>
		/// Starting language, written once by the static constructor and copied from there into
		/// currentLanguageId. Nothing else in this class reads it. To start in another language,
		/// change the value the constructor assigns, keeping to one whose int value picks an
		/// existing row of textTable.
		/// </summary>
		private static UILanguage	defaultLanguageId;

		/// <summary>
		/// Jagged table indexed first by (int)UILanguage and then by (int)UIStringID. The rows are
		/// English then Japanese, as their comments say. Within a row, position is the only link
		/// between an ID and its text, and the comment above each entry names the ID it serves.
		/// Several entries repeat identical text, such as the numbered BossPage_charge entries, yet
		/// each keeps its own slot, because dropping one would move every later ID onto its
		/// neighbour's string. This class passes the inline &lt;@...&gt;&lt;/@&gt; tags and literal
		/// \n breaks through without parsing them.
		/// </summary>
		private static string[][] textTable = new string[][]
		{
			new string[]	// for English
			{
				// TutorialPage_1
				"Greetings、 My Lord God of Destruction、\nand welcome to Training Mode!\n\nThis is where I'll be passing on to you\nmy considerable knowledge of\ndungeoneering.\nYou've got a lot to learn if you're going to\nhelp me achieve my goal of world domination!\n\nFirst、 allow me to introduce myself. I'm Badman、\nand I'll be your partner and mentor in\nworld domination.\nAnd those do-gooders who come tramping into\nmy nice clean dungeon and trying to kidnap me\nare the heroes.\nSo the only way to protect me is to make sure\nthe monsters annihilate them before\nthey can reach me.\nIn a word、 they dig.\nIn order to give you an idea、 how about a quick\ndemonstration of your powers?\nTouch the block that is glowing yellow.",
				// TutorialPage_2
				"<@fm=3></@>That's the stuff! There it is! \nThe awesome power of a God of Destruction!\n\nOnly you have the power to dig a block、 Lord!\n\n\n<@fm=0></@>That's where you create monsters、 \nbut you can't create them by \nsimply digging blocks.\nMonsters can be created by connecting 3 blocks、\nand this can only be performed by you.\n\nTouch the blocks that are glowing yellow.",
				// TutorialPage_3
				"Praise be to the Lord of Destruction!\n\n\nCreating lines of more than 3 blocks \ncreates monsters. These monsters are summoned\nand sent into the dungeon.\nAnd you can create stronger monster blocks!\n\n\nThis is monster evolution!\nI will tell you about evolving in the next \ntraining session.\n<@fm=1></@>Okay、 it's time to put what you've learned into \npractice!\n\n<@fm=0></@>Have a dig around the dungeon and \nspawn a few monsters to get a feel for it.\n\nBurn those soil types and the monsters \nthey make into your brain - you're going to \nneed them!",
				// TutorialPage_4
				"Time is up!\n\n\nSo、 dig blocks to make monsters.\nThat's about the size of it.\n\nWhy do Gods of Destruction dig dastardly dungeons?\nTo protect my marvelous self from horrible heroes、 \nof course!\nNow、 why don't you fill the dungeon with lovely、 \nhero-hurting monsters for me?",
				// TutorialPage_5
				"Good day、 My Lord、 and welcome to \nthe second exciting instalment of Training Mode! \nReady to learn?\nNow、 as you'll remember、 \nheroes come to the dungeon to capture me、 \nand I'm naturally not too keen on this.\nWhich is why we spawn a horde of monsters to \nstop them from achieving their wicked aims. \n\nIt's high time you learned a little more \nabout evolving.\n\nI'd better give you a lesson worthy of such \nan enthusiastic God of Destruction. \n\nOkay、 look at this diagram. \nAs you know、 block is split into various levels.",
				// TutorialPage_6
				"The levels range from 0 to 5、  \nand different monsters are spawned depending \non the block's level.\nStronger monsters are summoned depending \non the block's level.\n\n<@fm=2></@>The only problem is that most of the soil \nin the dungeon is level 1、 2、 or 3.\n\n<@fm=0></@>You need tougher monsters to fend off \nhordes of heroes、 so you will need to improve\nthe levels of your blocks.",
				// TutorialPage_7
				"Let's create a line of 3 level 1 blocks.\nTouch the blocks that are glowing yellow.",
				// TutorialPage_8
				"And thusly does the Lord bring forth life! \nThe life of a Slimemoss、 to be exact.\n\nBut it's not just \na matter of hacking away willy-nilly.\nThere's a lot more to it than that.\nDid you notice that? \n\n\nA level 2 block has appeared \nwhere there were level 1 blocks.\n\nThis is block evolution!",
				// TutorialPage_9
				"In this way、 \ncreating lines not only summons monsters \nbut also creates tougher blocks.\nAnd、 creating a line with tougher blocks leads to \nmaking even tougher blocks.\n\nIn this way、  you can summon tougher monsters.\n\n\nIncidentally、 \neven if you create a line of 4 or 5 blocks、 \nyou can make only one block tougher. ",
				// TutorialPage_10
				"Let's try summoning tougher monsters.\n\n\nTouch the blocks that are glowing yellow.",
				// TutorialPage_11
				"Excellent! \nYou have given life to a creepy crawly known \nas an Omnom.\nOmnoms are born from Level 2 blocks and \nare slightly stronger than Slimemosses.\n\nNow、 on to Level 3 soil. Go on、 have a dig!",
				// TutorialPage_12
				"<@fm=1></@>That's the stuff! \nThe monster you just created is called a Lizardman.\n\n<@fm=0></@>They're wonderfully violent little creatures that\nswing their swords about the second they're born.\n\nLet's try the next monster.",
				// TutorialPage_13
				"<@fm=1></@>Dun-da-dun-dun-duuuuun!\nDemons from another dimension!\n\nIt's larger and much tougher than the Lizardman!\n\n\n<@fm=0></@>Let's try the next monster.",
				// TutorialPage_14
				"<@fm=3></@>Look at it! Dragon is here!\n\n\nIt's the toughest monster!\n\n\n<@fm=0></@>You know、 \na dragon's blocks are different from other's.\n\nFirst、 it cannot evolve any further.\nThere is no monster stronger than a dragon.\n\nSecond、 instead of evolving、 it breaks all blocks.\n\n\nIt can also break obstructive blocks、 \nbut I will tell you about that in \nanother training session.\nNow、 as you have seen、 \nyou can dig up all manner of monsters from \nthe earth.\nLet's strive to make a dungeon \nby using this awesome power.",
				// TutorialPage_15
				"Okay、 it's time for your third training session.\nThis time、 \nwe're going to learn about new operation.\nYou already know that creating lines of \n3 blocks summons monsters.\n\nTouch the blocks that are glowing yellow.",
				// TutorialPage_16
				"<@fm=2></@>The evolved block dropped to the bottom、 \nbut it didn't create a line.\n\n<@fm=3></@>But don't worry - this time you can slide blocks.\n\n\n<@fm=0></@>We can dig a block to make a blank space and \nslide another block into the blank space.\n\nLet's try that now.",
				// TutorialPage_17
				"Excellent、 My Lord!\n\n\nThis technique is very important、 \nso let's practice it.\n\nTry your hand at sliding blocks. \nDon't worry、 \nI'll be keeping a watchful eye on you.",
				// TutorialPage_18
				"Time is up!\n\n\nHow was that、 Lord? \nDid you get a good feel for the art of excavation? \nI'm sure you did.\nBy the way、 there are one or two things \nyou must bear in mind when sliding.\n\nYou can't slide blocks that are shaking. \n\n\nD'you know what I mean?",
				// TutorialPage_19
				"Oh、 it's you My Lord. \nHello、 and welcome to Training 04. \nLet's get down to business、 shall we?\nI'm sure you're well aware by now \nthat creating lines of 3 blocks summons monsters.\n\nBut there are some heroes whom \nyou can't exterminate \nby summoning one monster at time.\nLet me teach you about some nice monsters \nto summon. \n\nOkay、 let's cut to the chase. \nDig up this block I've prepared.\n\nI've colored it yellow like I always do. \nJust give it a whack!",
				// TutorialPage_20
				"<@fm=3></@>Wh-What!? There are two Omnoms!\nIt must be a bug! Aww、 I hate writing bug reports!\n\n<@fm=0></@>Ha ha ha. Only joking! \nPretty funny、 eh、 Lord?\n\nThis is a combo bonus. \nA combo bonus occurs when you create \ncontinuous lines of blocks.\nCreating one line of blocks to create a monster is \ncalled a single ”combo.”\nThe combo you just completed was 2 combos.\nThe more combos you complete、 \nthe more monsters you summon!\n\nThis time let's try to chain combos、 my lord.\n\n\nLet's complete a single combo.\nTouch the blocks that are glowing yellow.",
				// TutorialPage_21
				"<@fm=3></@>While the block is shaking、 \ndig another block to create another line!\nDo it now、 my Lord!",
				// TutorialPage_22
				"<@fm=1></@>You did it!\n\n\n<@fm=0></@>In order to make combos、 \none must not simply wait、 \nbut also actively create them.\nIn some cases you need to dig an evolved block \nto chain combos.\n\nSometimes、 it may be more effective to dare \nto dig a dragon block in order \nto create a combo of Lizardman lines.\nDo you think it wasteful to immolate a dragon?\nI'm sure you'll be able to summon it again.\n\nFor now、 just remember these lessons、 okay?\n\n\nLet's try to chain as many combos as you can. ",
				// TutorialPage_23
				"Time is up!\n\n\nIn this way、 \nwe will summon many and many monsters \nto be well prepared for the next hero invasion.\nA dungeon consists of  various elements、 \nbut combo is the fundamental one.\n\nSo to speak、 it is ”jab”. \nTo be a champion、 let's master it.",
				// TutorialPage_24
				"Here we go. It's time for Training 5、\nand for me to talk myself silly once again.\n\nLet's begin. \nAs you know、 there are various types of blocks.\n\nOccasionally、 \nthere is a block which contains nutrients. \nThese are called ”nutritious blocks.”\nIt looks different enough that even a dullard\ncan tell the difference. \nHere、 have a look.",
				// TutorialPage_25
				"<@fm=3></@>See? \nYou can tell at a glance that the block is glittering.\n\n<@fm=0></@>You can dig and connect nutritious blocks \nthe same as normal blocks.\n\nWhen you connect a nutritious block、 \nit is treated as a normal block.\n\nBut what happens when you dig a nutritious block?\n\n\n<@fm=1></@>It disperses nutrients it contains and \nevolves blocks around it.\n\n<@fm=0></@>Rather than have me tell you about it、 \nit's better that you see it in action.",
				// TutorialPage_26
				"Why don't you take a look for yourself?\nDig up the yellow block for me、 would you?",
				// TutorialPage_27
				"Yes! Nutrients were dispersed!\n\n\nThat was a level 1 nutritious block、 \nwhich disperses nutrients to the blocks above \nand below it. \nLet's try a level 2 nutritious block.",
				// TutorialPage_28
				"A level 2 nutritious block disperses nutrients to\nthe blocks above、 below、 and to the left and right.\n\nThe probability of a nutritious block appearing is\ninversely proportional to the level of nutrients \nit contains.  \nLet's try a level 3 nutritious block.",
				// TutorialPage_29
				"A level 3 nutritious block disperses nutrients to \nall 8 blocks which surround it.\n\nIt is easy to use and effective. \n\n\nLet's try a level 4 nutritious block.",
				// TutorialPage_30
				"A level 4 nutritious block disperses nutrients to \nthree lines.\n\nSince it seldom appears、 It is powerful.\nIt can make light work of low-end heroes.\n\nLet's try a level 5 nutritious block.",
				// TutorialPage_31
				"<@fm=1></@>A level 5 nutritious block disperses nutrients to \nall blocks!\n\nIt's very rare、 \nso let's put it to good use when you get it. \n\n<@fm=0></@>So、 that's pretty much the deal as far as \nnutritious blocks are concerned.\n\nNow you will be able to evolve blocks effectively\nwithout wasting any.\n\nOh、 I haven't explained what wasting blocks entails.\n\n\nI will tell you about \nthat in our next training session.\n\nIn any event、 don't forget how to evolve blocks \nwith nutritious blocks! ",
				// TutorialPage_32
				"<@fm=2></@>Ahh、 our last training session…Shame.\nRight、 let's get on with it shall we?\n\nOkay、 Lord、 your training has been \nnice and easy until now、 \nbut it's time totake things up a notch.\n<@fm=3></@>They're big、 they're bad、 \nand they're most definitely ugly…\nIt's time to bring on...the heroes!",
				// TutorialPage_33
				"As I told you way back in Training 01、\nthey're the idiots who come to the dungeon\nto try and take me away.\nOf course、 \nI always hide myself at the bottom of the dungeon.",
				// TutorialPage_34
				"The distance between me and the idiots is \ndisplayed as a scale like this. \nIf the heroes get to me、 the game is over.\nThe idiots continue to continue \nto move independently of our behavior.\nYou must defeat them before they reach me.",
				// TutorialPage_35
				"This is the hero's hit points. \nIf his hit points are reduced to zero、\nthe hero will be defeated!\nSummon monsters to reduce their hit points.\n\n\nI've already bored myself silly teaching you \nhow to make monsters in earlier training sessions.\n\nWell、 we would like to summon monsters、\nbut first I must explain something. ",
				// TutorialPage_36
				"When you dig a block、 this number counts down. \nIf this number is reduced to zero、 \nthe hero attacks the blocks.\nI bet you want to see it for yourself、 don't you?",
				// TutorialPage_37
				"I'll make them yellow、 and you dig them up. \nLet's get started、 shall we?",
				// TutorialPage_38
				"Something has appeared!\nThis is an indication that the hero will attack.\n\nA hero's attack changes blocks into \nobstructing soils. \n\nLet's dig three times.",
				// TutorialPage_39
				"The hero attacked、 didn't he?\nThis solid looking block is an ”obstructive block”\n\nEven you、 my Lord、 can't dig obstructive blocks. \nIt's offensive.\n\nBut I know some ways to deal with them.\nI will teach you these now.\n\nFirst、 we can move them.\n\n\nTo move an obstructive block、 \nyou can dig an adjacent block to slide it \nor make it fall. \nLet's make the block fall.",
				// TutorialPage_40
				"Good. Now after digging to make a gap、 \nslide it to the side.",
				// TutorialPage_41
				"Excellent!\nYou've gotten good at sliding blocks、 haven't you?\n\nNext、 we can create lines to destroy them.\nA combo destroys adjacent obstructive blocks.\n\nLet's try that now.",
				// TutorialPage_42
				"You did it!\nTwo obstructive blocks were destroyed.\n\nAlso、 evolving obstructive blocks \nby using nutritious blocks turns them \ninto normal soil.\nLet's try that now.",
				// TutorialPage_43
				"The obstructive block was turned into \na normal block. \n\nLastly、 we can summon a dragon to destroy \nobstructive blocks.\nLet's create a line of dragon blocks.\nLet's try that now.",
				// TutorialPage_44
				"<@fm=1></@>Astounding、 no?\n\n\n<@fm=0></@>In this way、 \ndragon blocks destroy not only obstructive blocks \nbut also normal blocks.\nIf all blocks have been turned into \nobstructive blocks \nbefore the heroes get to me、 the game is over. \nDon't be discouraged by the hero's attack \nand deal with obstructive blocks somehow.\n\nBy the way、\nheroes have different methods of attack.\nThese methods are determined by the hero's class.\n<@fm=2></@>Gah、 what am I doing? \nI've been harping on so long that I completely\nfailed to notice…\n<@fm=3></@>The heroes! They're here! \nAnd they're not going to content themselves with \njust snooping around this time!\n<@c=red>It's kill or be killed、 My Lord!</@>\n\n\nDon't fail me now! \nDon't let them get their grubby hands on me、 \ndo you hear?",
				// TutorialPage_45
				"<@fm=1></@>Ah、 is there any sweeter music than the scream \nof a slain hero? \nYou did it、 you murderously marvelous deity!\n<@fm=2></@>But it's no time to rest on your laurels. \nThis time our hapless hero came alone、 \nbut sometimes they've got friends.\n<@fm=3></@>In normal mode、 100 idiots come one after another.\nIt's impertinent!\n\n<@fm=2></@>Obstructive blocks remain even \nwhen the next hero comes、 and of course、\nthe game will end immediately if you fail.\nHowever、 heroes only come one by one.\nYou may be able to deal with them if you keep calm.\n\n<@fm=0></@>That's easier said than done、 My Lord. \nBut if a God of Destruction \ncan't murder a few heroes for sport、 who can?",
				// TutorialPage_46
				"<@fm=4></@>My Lord、 Most Mighty God of Destruction、 \nthat was poor.\nVery poor indeed.\n<@fm=2></@>More antics like that、 \nand my minions will be massacred and \nI'll be carted off by the heroes. The End.\n<@fm=3></@>Evil perishes! Good prevails! Game Over!\nYou don't want that、 do you、 My Lord?\n\n<@fm=2></@>Dig soil and blocks to create lines and\nsummon monsters in the dungeon.\n\nTo chain combos、 \ncontinue to dig even when blocks are shaking. \n\n<@fm=4></@>That way、 number of your monsters \nwill be increasing、 and they can dispatch heroes \nwith maximum efficiency…",
				// MenuPage_readTraining
				"Welcome to training mode. \nLearn how to fight back against \nthose pesky do-gooders!",
				// MenuPage_readNormal
				"This is where you can defeat heroes \nuntil you've been satisfied.",
				// MenuPage_readBoss
				"This is where you can play boss battles only. \n",
				// MenuPage_readSetting
				"This is where you're free to change \nthe sound settings and the screen layout.",
				// MenuPage_readExtra
				"<@fd=0></@>There is extra mode. \nI'll be with you every step of the way! \nI've got nothing better to do…",
				// NormalResultPage_badRank
				"<@fm=3></@>Call yourself a God of Destruction!? \nWe've barely got started and we've hit a brick wall! \n\n<@fm=4></@>My Lord, you need to knuckle down and \ndo the Training Mode, \notherwise it's going to be very hard going...",
				// NormalResultPage_poorRank
				"<@fm=4></@>How!? What!? Why!? When!? Ummm... Who!?  \nMy Lord, this is diabolical! \n\nWhy not give Training Mode another shot, \npractice it up against mediocre heroes?",
				// NormalResultPage_crapRank
				"<@fm=3></@>For shame, My Lord! To be beaten by such\na bunch of bog-standard, \nmediocre, no-mark heroes! \n<@fm=4></@>It seems you're not in prime pickaxe condition, \nMy Lord. \nAnd that means I'm truggling too…",
				// NormalResultPage_terribleRank
				"<@fm=3></@>ARRRGHH! I'm at the end of my admittedly rather \nshort tether, My Lord! \nWhy here? Why now?\n<@fm=4></@>I'm getting tired of being draggedabout.\nIt tears terrible holes in my trousers, you know.",
				// NormalResultPage_rank
				"<@fm=4></@>My Lord, as we've promenaded together \non the path to world domination, \nwe've seen dizzy heights and horrific lows. \n<@fm=3></@>But I think those lows are seriously  \noutweighing the highs. \n\n<@fm=4></@>Why not use it to polish your pickaxe skills?",
				// NormalResultPage_hatPage
				"<@fm=4></@>Hmph. This gibbering wreck of a hero is \nmumbling something: \nI bagged Badman! I'm the best! \n<@fm=3></@>Pah! I'll bet these heroic cretins feast \nthe night away in celebration.\nPathetic! \n<@fm=4></@>If you get a bit confused, \ntouch ”home icon” to pause the game.",
				// NormalResultPage_gameoverPage
				"<@fm=2></@>Do you know something, My Lord? \nThese heroes have a lot of cheek. \n\nHow dare they stand up to an evil deity\nwith their honour \nand justice and rightitude and decency!? \n<@fm=4></@>Don't they know that dishonour, injustice, \nwrongitude and indecency are so much cooler!?",
				// NormalResultPage_sadPage
				"<@fm=4></@>Oh, woe is me! Curse those annoyingly competent \nheroes! \nI just can't hold in my tears... (sniffle) \nIt's all very well for you,\nbut I always end up trussed up like a turkey.",
				// NormalResultPage_sadStand
				"<@fm=3></@><@c=red>WHY-OH-WHY-OH-WHYYYYYY!?!?!?!?</@>\n\n\n<@fm=4></@>In case you were wondering, that was my warcry. \n It has no special effects,\n but it helps me deal with the pain. \nHarrumph.",
				// NormalResultPage_failPage
				"<@fm=4></@>This is most regrettable… \n\n\n<@fd=4></@>This is so incredibly, unbelievably, ridiculously, \nstupendously unfair… \n\n<@fm=2></@>All you had to do was take out a bit more heroes, \nand the world would have been mine! \n\n<@fm=3></@><@s=red>But it wasn't to be! </@>\n\n\n<@fm=2></@>My Lord, the fact that you've made it \nthis far shows that \nyou have a firm grasp of the fundamentals. \n<@fm=4></@>I know you can do it, My Lord…\nHarrumph.",
				// NormalResultPage_comPage
				"Excellent work, My Lord. \nI'll be counting on more of the same \nfrom you in the next Hero.",
				// NormalEndingPage_com
				"<@fm=1></@>The battle against those horrible heroes has \nonly just begun！",
				// NormalEndingPage_fail
				"<@fm=3></@>Keep making those heroes into corpse compost, \nand I'll keep being my magnificent self!",
				// NormalEndingPage_success
				"<@fm=3></@>Mwah-hah-hah! Weaklings! You couldn't beat us \nyou tried ten thousand times!",
				// NormalEndingPage_allClear
				"<@fm=1></@>Mwah-hah-haaaah! Yes! Kneel before me, \nfoolish mortals! Mwah-hah-hah-haaaah!!!",
				// NormalEndingPage_combombo
				"<@fm=3></@>Beautiful! \nThose fools fell right into our fiendish trap!",
				// NormalEndingPage_OMGresult
				"<@fm=1></@>Hah! Why would worthless weaklings like that \neven bother \noming near the dungeon door, hm? Maggots!",
				// EndingPage_winEasy
				"<@fd=0></@>Wow. Not bad for a pickaxe.",
				// EndingPage_winMiddle
				"<@fd=1></@>Blimey, Pickaxe, you're as tough as they come! ",
				// EndingPage_winHard
				"<@fd=3></@>No way! \nI thought that last one was a fluke, \nbut you're actually pretty good!",
				// TipsPage_1
				"Touch to dig, create lines to summon and \nevolve monsters. That's basics. \n",
				// TipsPage_2
				"You can move a block not only downward \nbut also laterally. \nAfter digging to make a gap, slide a block.     ",
				// TipsPage_3
				"To summon more monsters, chain combos. \nIt's your chance to chain combos \nwhile blocks are shaking. ",
				// TipsPage_4
				"The heroes continue to move independently \nof our behavior. \nTo stop them, touch the ”home icon.”",
				// TipsPage_5
				"Hot tip. \nHeroes who use magic attack blocks at random.",
				// TipsPage_6
				"Hot tip. \nHeroes who don't use magic or swords attack \nblocks horizontally.",
				// TipsPage_7
				"Hot tip. \nHeroes who use swords attack blocks vertically.",
				// TipsPage_8
				"You can change the arrangement of the dungeon\nand puzzles by selecting Config at the Title Screen.",
				// TipsPage_9
				"<@fd=0></@>Hot tip about obstructive blocks. \nAfter digging adjacent blocks to make a gap, \nyou can slide or drop obstructive blocks.     ",
				// TipsPage_10
				"<@fd=0></@>Hot tip about obstructive blocks. \nNutritious blocks turn obstructive blocks \ninto normal blocks. ",
				// TipsPage_11
				"<@fd=0></@>Hot tip about obstructive blocks. \nYou can destroy obstructive blocks \nby creating a combo with adjacent blocks.",
				// TipsPage_12
				"<@fd=0></@>Hot tip about obstructive blocks. \nYou can destroy obstructive blocks \nby creating lines with dragon blocks.",
				// BossResultPage_bossClear
				"<@fm=1></@>Congratulations, My Lord! \nYou've defeated all heroes!",
				// BossResultPage_extraOpen
				"<@fm=0></@>\n\nExtra Mode have magically become available、 \nMy Lord!",
				// BossResultPage_allGoodSS
				"<@fm=1></@>Most hearty congratulations、 My Lord! \nYou've defeated all heroes for sure this time! \n\nI hope we'll meet again soon…",
				// BossResultPage_perfectSS
				"<@fm=3></@>SS Rank, My Lord! \nA perfect performance!",
				// BossResultPage_perfectS
				"<@fm=3></@>S Rank, My Lord! \nA perfect performance!",
				// BossResultPage_goodA
				"<@fm=1></@>A Rank, My Lord! \nMarvellous stuff.",
				// BossResultPage_goodB
				"B Rank, My Lord. \nThat's rather good.",
				// BossResultPage_badC
				"<@fm=2></@>C Rank, My Lord. \nYou need to try a little harder…",
				// BossResultPage_badD
				"<@fm=4></@>DD Rank, My Lord. \nI despair, I really do…",
				// TitlePage_save
				"<@fm=1></@><@c=red>Most hearty congratulations, My Lord! </@>\n\n\nYou've just touched the screen \nfor the millionth time! Well done! \n\n<@fm=3></@>You didn't really believe that, did you? \nDo you really think we're keeping track \nof stats like that!?\nThere isn't a function, My Lord! \nIt's useless to touch there! \n\nSo there. Now go back and do it properly. \nNow, My Lord, I shall bid you good day.",
				// BossEveningPage_1
				"<@fm=3></@>...Curses! My Lord, An impudent whelp wandered \nover to my dungeon. \nThey don't look too tough to me.",
				// BossEveningPage_2
				"<@fm=1></@>Hah! Why would worthless weaklings like that \neven bother \noming near the dungeon door, hm? Maggots!",
				// BossEveningPage_3
				"<@fm=3></@>My Lord, did you not listen when I told you \nthat time was of the essence!? \n\n<@fm=2></@>It must be a hero whom you have ever defeated! \nA God of Destruction should have \nslain him with ease！\n<@fm=4></@>So get it right next time, you useless, \nrusty pickaxe-waving idiot!",
				// BossEveningPage_con2
				"<@fm=3></@>My Lord, did you not listen when I told you \nthat time was of the essence!? \n\n<@fm=2></@>It must be a hero whom you have ever defeated! \nA God of Destruction should have \nslain him with ease！\n<@fm=4></@>So get it right next time, you useless, \nrusty pickaxe-waving idiot!",
				// BossPage_activateByPermission
				"<@fm=2></@>Huh? So that's what the switch was for! \nThe heroes just keep coming one after another! \n\n<@fd=4></@>N-No way! Dad!!! \n\n\n<@fm=3></@>Oh! And who's this we have here? \nYes, I'm talking about YOU, \nstaring at me with your big, goggly eyes. \nPraise be to you, \nalmighty deity of demolition and DIY devastation. \n Yes! Your hallowed name is… \n<@fm=1></@><@s=red>The God of Destruction!!!</@>\n\n\n<@fm=0></@>I am Overlord Badman! \n\n\n<@fd=0></@>Like Father, Like Daughter! \n\n\n<@fm=0></@>I beseech you to lend me and my minions \nthe power to destroy all the heroes who \ndare to stand in our way. \nWhile we're here, I suppose I'd better \nask - have you completed your training? \n\nTouch to dig, \nand create lines to summon monsuters. \nRemember that, and you won't go far wrong. I hope… \n<@fm=3></@>It's time to see if you're a God of Destruction or \na Dud of Distraction. Don't let me down! \n\n<@fd=0></@>Do it for me, Pickaxe!",
				// BossPage_charge_0
				"<@fm=3></@>There's heroes on the way! \nDon't let me down!",
				// BossPage_charge_1
				"<@fm=3></@>There's heroes on the way! \nDon't let me down!",
				// BossPage_charge_2
				"<@fm=3></@>There's heroes on the way! \nDon't let me down!",
				// BossPage_charge_3
				"<@fm=3></@>There's heroes on the way! \nDon't let me down!",
				// BossPage_charge_4
				"<@fm=3></@>There's heroes on the way! \nDon't let me down!",
				// BossPage_charge_5
				"<@fm=3></@>There's heroes on the way! \nDon't let me down!",
				// BossPage_charge_6
				"<@fm=3></@>There's heroes on the way! \nDon't let me down!",
				// BossPage_charge_7
				"<@fm=3></@>There's heroes on the way! \nDon't let me down!",
				// BossPage_charge_8
				"<@fm=3></@>There's heroes on the way! \nDon't let me down!",
				// BossPage_charge_9
				"<@fm=3></@>...Curses! My Lord, An impudent whelp wandered \nover to my dungeon. \nThey don't look too tough to me.",
				// BossPage_charge_10
				"<@fm=3></@>...Curses! My Lord, An impudent whelp wandered \nover to my dungeon. \nThey don't look too tough to me.",
				// BossPage_charge_11
				"<@fm=3></@>...Curses! My Lord, An impudent whelp wandered \nover to my dungeon. \nThey don't look too tough to me.",
				// BossPage_charge_12
				"<@fm=3></@>...Curses! My Lord, An impudent whelp wandered \nover to my dungeon. \nThey don't look too tough to me.",
				// BossPage_charge_13
				"<@fm=3></@>...Curses! My Lord, An impudent whelp wandered \nover to my dungeon. \nThey don't look too tough to me.",
				// BossPage_charge_14
				"<@fm=3></@>...Curses! My Lord, An impudent whelp wandered \nover to my dungeon. \nThey don't look too tough to me.",
				// BossPage_charge_15
				"<@fm=3></@>...Curses! My Lord, An impudent whelp wandered \nover to my dungeon. \nThey don't look too tough to me.",
				// BossPage_charge_16
				"<@fm=3></@>...Curses! My Lord, An impudent whelp wandered \nover to my dungeon. \nThey don't look too tough to me.",
				// BossPage_charge_17
				"<@fm=3></@>...Curses! My Lord, An impudent whelp wandered \nover to my dungeon. \nThey don't look too tough to me.",
				// BossPage_charge_18
				"<@fm=3></@>...Curses! My Lord, An impudent whelp wandered \nover to my dungeon. \nThey don't look too tough to me.",
				// BossPage_charge_19
				"<@fm=3></@>...Curses! My Lord, An impudent whelp wandered \nover to my dungeon. \nThey don't look too tough to me.",
				// BossPage_charge_20
				"<@fm=3></@>...Curses! My Lord, An impudent whelp wandered \nover to my dungeon. \nThey don't look too tough to me.",
				// BossPage_charge_21
				"<@fm=3></@>...Curses! My Lord, An impudent whelp wandered \nover to my dungeon. \nThey don't look too tough to me.",
				// BossPage_charge_22
				"<@fm=3></@>...Curses! My Lord, An impudent whelp wandered \nover to my dungeon. \nThey don't look too tough to me.",
				// BossPage_charge_23
				"<@fm=3></@>...Curses! My Lord, An impudent whelp wandered \nover to my dungeon. \nThey don't look too tough to me.",
				// BossPage_charge_24
				"<@fm=3></@>...Curses! My Lord, An impudent whelp wandered \nover to my dungeon. \nThey don't look too tough to me.",
				// Ending_001_charge_0
				"Hmph. Well, with heroes like that, \nyou could get by with no more \nthan random picking and blind luck… \nStill, I shouldn't belittle your achievements, \nI suppose. \nA victory is a victory, after all.",
				// Ending_002_charge_0
				"So, you managed to smash those heroes at last, \ndid you? \nI was worried for a moment there.",
				// Ending_003_charge_0
				"<@fm=1></@>Kill confirmed! \nThat's another victory for us, My Lord!",
				// Ending_004_charge_0
				"<@fm=1></@>Ahh, you truly are a fine God of Destruction, Lord! \nNo matter who thehero, you show them who's boss!",
				// Ending_005_charge_0
				"<@fm=3></@>Ha ha, we win! \nBut it took a bit longer than I thought it would. \nDid you think it would be quicker too?\n<@fm=1></@>Ach, who cares? You're the best! \nI'm so glad I met a God of Destruction \nwho could get the job done!",
				// Ending_006_charge_0
				"<@fd=0></@>Sorry, but it's Game Over for you… \n\n\nNo, not you, silly. The heroes. \n\n\n<@fm=1></@>Excellent work, My Lord. \nI'll be counting on more of the same from \nyou in the next area.",
				// Ending_007_charge_0
				"<@fm=1></@>Ahh, such a shame, such a shame! \nBut didn't they do well? \nLet's give those heroes a hand! Mwah-hah-hah! \n<@fd=1></@>Yeah, I get it. \nA kind of thanks for the experience kind of thing…",
				// Ending_008_charge_0
				"<@fm=3></@>Victory! \nOur incredibly well-thought-out strategy succeeded! \n\n<@fm=0></@>And I think the heroes were suitably impressed by \nyour world-beating \nbadness as well! Excellent! \n<@fm=1></@>Let's take on some heroes worthy of our might, \nand further my mission for world!",
				// Ending_009_charge_0
				"<@fd=1></@>Ugh. I've got more power in my little finger \nthan all those weaklings \nput together! And they were ugly! Ha! \n<@fm=2></@>Badmella, this is no time for idle chatter. \nThe battle that will decide our fate is \nalmost upon us. \nMy Lord, we have news from our spies \nof the final hero assault. \n\n<@fm=3></@>there's an unprecedented tough heroes \nheaded right this way.\n\npparently, somMy Lord! \nSend these heroes to hell, and the glorious age of\ndarkness will be upon us at last! \n<@fd=3></@>Ooh, it's time for the grand finale!",
				// Ending_010_charge_0
				"<@fm=0></@>..My Lord, God of Destruction! \n\n\n<@fm=1></@>What an exciting journey of world domination \nit's been! \n\n<@fd=1></@>We thought we were going to get killed \nthe whole time, didn't we? \n\n<@fm=0></@>Ha ha...... \n\n\n<@fm=1></@>Ha ha ha...... \n\n\n<@c=red>Of course! </@>\n\n\n<@fd=2></@>Hm? \n\n\n<@fm=0></@>As long as we're here, \nand the God of Destruction is too… \n\n<@fd=3></@>!!! \n\n\n<@fm=3></@>The world will never know peace, and......  \n\n\n<@fd=3></@>And......  \n\n\n<@fm=1></@><@c=red>ITS PEOPLE WILL HAVE TERRIBLE NIGHTMARES! </@>\n\n\n<@fd=1></@>..YEAH!!! \nITS PEOPLE WILL HAVE TERRIBLE NIGHTMARES!!!",
				// YesOrNoString_yes
				"YES",
				// YesOrNoString_no
				"NO",
				// SavePage_maked
				"This will create new saved data.",
				// SavePage_makeNg
				"Failed to save data. \nThere is not enough free space.",
				// SavePage_saveNg
				"Failed to save data.",
				// SavePage_loadNg
				"Failed to load data.",
				// MenuPage_tutorial1
				"Training 01\nHow to\ndig blocks.",
				// MenuPage_tutorial2
				"Training 02\nAbout\nevolution.",
				// MenuPage_tutorial3
				"Training 03\nHow to\nslide blocks.",
				// MenuPage_tutorial4
				"Training 04\nThe results of\na combo.",
				// MenuPage_tutorial5
				"Training 05\nNutritious\nblocks",
				// MenuPage_tutorial6
				"Training 06\nObstructive\nblocks",
				// MenuPage_normal
				"NORMAL",
				// MenuPage_boss
				"BOSS\nATTACKS",
				// MenuPage_training
				"TRAINING",
				// MenuPage_extra
				"EXTRA",
				// MenuPage_back
				"BACK",
				// MenuPage_config
				"CONFIG",
				// MenuPage_bgmOn
				"BGM ON",
				// MenuPage_bgmOff
				"BGM OFF",
				// MenuPage_seOn
				"SE ON",
				// MenuPage_seOff
				"SE OFF",
				// MenuPage_easyControl
				"NORMAL",
				// MenuPage_easyControlReverse
				"REVERSE",
				// MenuPage_extraStage
				"STAGE",
				// MenuPage_startExtra
				"START BOSS ATTACK",
				// MenuPage_title
				"TITLE",
				// MenuPage_resume
				"RESUME",
				// StringTable_sontaAminaSama
				"The rest of them.",
				// StringTable_left
				"Left",
				// StringTable_dig
				"Dig",
				// ($ID_END_string)
				"",
			},
			new string[]	// for Japanese
			{
				// TutorialPage_1
				"トレーニングへ、ようこそいらっしゃいました破壊神さま。\n\nここでは、ダンジョン作りのキホンからエリート破壊神なら\nマスターしておきたいマルヒテクニックまで、\n世界セイフクにやく立つモロモロを学んでいただきます。\n\nまず私こと、魔王が世界セイフクを果たさんと\nつっ立っているここがダンジョン。\nここに、私をとらえようとセーギの勇者どもがやってきます。\n\n勇者どもを倒すには、ダンジョンに生きる魔物の\n力を使うしかありません。\nいきなりですが、今から破壊神さまの\nチカラを、みきわめさせていただきます。\nこれから私が<@c=yellow>キイロ</@>くてらすブロックをタッチしてください。",
				// TutorialPage_2
				"<@fm=3></@>でたーーーッ！\u3000これがッ！ これがッ！\n破壊神さまのチカラッ！！\n破壊神さまはタッチでブロックを壊せるのです！\n\n<@fm=0></@>そこは、<@c=green>魔物をクリエイトするためのそうち</@>なのです。\nでも、ただ土やブロックを壊しても魔物は生まれません。\n魔物たちは、<@c=green>ブロックを3つつなげる</@>ことで生まれます。\nこれは、破壊神さまにしかできぬ神テクでございます。\n私が<@c=yellow>キイロ</@>くてらすブロックをタッチしてください。",
				// TutorialPage_3
				"うむうむ、さすがです破壊神さま！\n\nブロックが3つつながると1ぴき生まれて\nダンジョンにおくりこまれます。\nさらには！\u30001ランク強い魔物のブロックも\n生まれるのです！！\nこれが魔物の進化なのです。\nま、進化についてはつぎのトレーニングで。\n<@fm=1></@>ここで、じしゅうタイム！！\n\n<@fm=0></@>ブロックをすきに壊して\n魔物を思うさま、生みまくってください。\nブロックと魔物のかんけいをノウジワにキザミこむのです！",
				// TutorialPage_4
				"ハイ、そこまで。\n\nどうでしょう、<@c=green>ブロックを壊す→つなげる→魔物出る。</@>\nごりかい、いただけましたかな？\n破壊神さまは、そのゆびで魔物をクリエイトし、\n勇者どもから、魔王である私の身を守らねばなりません。\n勇者の手から私を守るためにも、ダンジョンを魔物で\nみたすよーこころがけましょう。\u3000きたいしてますよ。",
				// TutorialPage_5
				"トレーニング2へようこそ、破壊神さま。\n今日もまた知恵をつけ、かしこくなっちゃって下さい。\nさて、勇者はダンジョンにおり立ち、私をとらえようとします。\nとーぜん、私はつかまりたくありません。\nでも、勇者を倒すためには強い魔物がひつようなのです。\nてことで、<@c=green>ブロックの進化</@>についておしえましょう。\nブロックに、なんかいろいろと種類があるってことは\nもうお気づきですかな？\nブロックは<@c=green>「レベル」</@>というガイネンで分けられておるんですね。\n図を見てみましょう。",
				// TutorialPage_6
				"このようにレベル0からレベル5までそんざいしまして\n生まれてくる魔物が、ぜんぜんちがうことになってます。\nつなげたブロックのレベルにおうじて、なんかしら、\n強い魔物が生まれてくるというわけです。\n<@fm=2></@>ですが、ダンジョンにそんざいするブロックは\nたいていが、レベル0から3。\u3000ショッパイですな。\n<@fm=0></@>勇者にたいこうするためには、強い魔物がひつよーです。\nてことは、ブロックのレベルを上げなきゃなと、こうなりますね。",
				// TutorialPage_7
				"てなわけですので、まずはレベル1のブロックをつなげてみましょう。\nまずは私が<@c=yellow>キイロ</@>くてらしている土を掘ってみてください。",
				// TutorialPage_8
				"生まれましたな。\nこのスライミーな魔物が「ニジリゴケ」です。\nダンジョンにおいてもっとも、きそ的な魔物です。\nまぁ、見たまんまってことですな。\nさて、気づきました？\n\nレベル1のブロックが消えたところに\nさっきなかったレベル2のブロックがありますね。\nこれがブロックのレベル上げ、ブロックの進化なのです。",
				// TutorialPage_9
				"このように、ダンジョンに魔物が生まれるとどうじに、\nパズルでは1つ強いブロックができます。\nそして、その強いブロックどうしをつなげれば、\nさらに強いブロックができるわけです。\nこうして、強い魔物が生まれていくんですな。\n\nちなみに、つなげるブロックは4つでも5つでも、\n進化するときは1つになります。",
				// TutorialPage_10
				"じゃ、せっかくなんで\n進化させながら強い魔物を作ってみましょうか。\n私が<@c=yellow>キイロ</@>くてらしている土を掘ってみてください。",
				// TutorialPage_11
				"グッド！ 「ガジガジムシ」が生まれました。\n\nレベル2のブロックから生まれるだけあって\nニジリゴケより、たよりになる魔物です。\nそれでは、このままレベル3の魔物を作ってみましょう。",
				// TutorialPage_12
				"<@fm=1></@>ィイヨッシャー！\u3000ただいま生まれた魔物は\n「トカゲおとこ」という名です。\n<@fm=0></@>生まれた時からブキを持つ、せんとうみんぞくです。\n\nハイ、つぎです。",
				// TutorialPage_13
				"<@fm=1></@>イエス！\u3000「デーもん」が生まれました。\n\n大きいだけあって、\nせんとうりょくはトカゲおとこのヒじゃありませんよ！\n<@fm=0></@>ささ、つぎがさいごです。",
				// TutorialPage_14
				"<@fm=3></@>おわー！\u3000「ドラゴン」が生まれました！\n\nこれぞ、最強の魔物です！！\n\n<@fm=0></@>さて、破壊神さまならお気づきかと思いますが、\nドラゴンのブロックはちょっと変わっているのです。\nまず、<@c=green>つなげてもブロックが進化しません。</@>\nドラゴン以上に強い魔物がいないんですな。\nそのかわりといっちゃなんですが、\n<@c=green>土ブロックをイッキに壊してくれます。</@>\nオジャマブロックも壊してくれるんですが\nそれについてはまた別のトレーニングで。\nとまあ、このように、破壊神さまが土を掘ることで、\nさまざまな魔物が生まれます。\nこのおそるべき力を使い、これからも\nダンジョンづくりにはげんでください。",
				// TutorialPage_15
				"さー、トレーニングもだい3回目。\n今回はあたらしいそうさについて、おはなししましょう。\nブロックを壊して、3つつなげると魔物が生まれる。\nここまでは、すでにごぞんじかと思います。\nじゃ、私が<@c=yellow>キイロ</@>くてらすブロックをタッチしてください。",
				// TutorialPage_16
				"<@fm=2></@>進化したブロックがおちましたね。\nでも、下におとすだけじゃつながりませんよね。\n<@fm=3></@>なんと、<@c=green>ブロックはヨコにずらせる</@>のです！\n\n<@fm=0></@>ブロックを壊してスキマをつくってください。\nそしてブロックをスキマのほうへスライドするのです。\nまー、せっかくだからじっさいやってみてください。\n<@c=green>スキマをつくってスライド</@>ですぞ。",
				// TutorialPage_17
				"グレイトです、破壊神さま。\n\nだいじなテクニックなので、れんしゅうしてみましょうか。\n\nしばらく、てきとうにやってみてください。\nあたたかく見守ってますんで。",
				// TutorialPage_18
				"ハイ、そこまで。\n\nどうでしょうか、かんかくはつかめましたか？\nつかめましたよね。\nところで、ブロックをずらす上で、ちゅうい\nしとかなきゃならんポイントがあります。\nとなりにスキマがあっても、<@c=green>グラグラしている</@>\n<@c=green>ブロックはスライドできません。</@>\nずらせないからっておこらないでくださいね。",
				// TutorialPage_19
				"どーもどーも、破壊神さま。\u3000トレーニング4です。\n今回も、はりきっていきましょう。\nさて、ブロックをつなげるとダンジョンに魔物が生まれる。\nこれは、破壊神さまぞんじのとおり。\nでも、魔物を1匹ずつ出すだけでは倒せない勇者もいます。\n\nそこで今回は、もっと<@c=green>こーりつのよい魔物の出し方</@>を\nおしえてさしあげましょう。\nまず、シノゴノ言わず私がよういした\nブロックを掘ってみてもらいましょう。\nいつもどおり<@c=yellow>キイロ</@>くなっているのを、\nズギャン！\u3000とやっちゃってください。",
				// TutorialPage_20
				"<@fm=3></@>ムシが2匹出た！ \nバグった！\u3000ドーガアップしよう！\n<@fm=0></@>とか思ってますか？\u3000チッチッチ。\nちがうんですよ、破壊神さま。  \nこれはブロックがれんぞくしてつながったので、 \nボーナスが出たのです。 \nブロックがつながって魔物が生まれる1つのまとまりを、 \n<@c=green>1コンボ</@>と私はよんでおります。\u3000今のは2コンボですな。 \n<@fm=1></@>コンボすればするほどボーナスがふえて、 \n<@c=green>魔物をいっぱい出せる</@>んですよ！\n<@fm=0></@>じゃ、こんどは破壊神さまにコンボをつなげてもらいましょうか。 \n\nまずは1コンボして下され。\n<@c=yellow>キイロ</@>くてらしている土を掘るのです！ ",
				// TutorialPage_21
				"<@fm=3></@>破壊神さま、今です！\u3000<@c=green>グラグラしている間に、</@> \n<@c=green>他のブロックがつながるように掘る</@> のです！ ",
				// TutorialPage_22
				"<@fm=1></@>コンボがつながりましたー！\n\n<@fm=0></@>そう、コンボはまつだけじゃなく\n破壊神さまの手でつなげてゆくものなのです。\nときには、進化させたブロックをつかって \nコンボをつなげることもひつようですぞ。 \nドラゴンをのこしておくより、それをギセイにして \nトカゲおとこをコンボする方がオイシイこともあるのです。\nせっかく進化させたドラゴン、もったいないですか？ \n破壊神さまなら、またすぐ作れますよ。 \nとにかくそういうやり方が、魔王おすすめなのです！ \n\nというわけで、れんしゅうしてみましょうか。 \nできるだけコンボがつながるように、やってみてください。 ",
				// TutorialPage_23
				"ハイ、そこまで。 \n\nこんなかんじで、勇者のしゅうらいにそなえ、 \n魔物をバンバン、生み増やしていきましょう。 \nさまざまなようそによって成り立つダンジョンですが、\n<@c=green>コンボこそが、きほんちゅうのきほん。</@>\nいうなればジャブみたいなものです。\u3000世界をせいする \nあしたのために、しっかりマスターしてください。 ",
				// TutorialPage_24
				"おまちかね、トレーニング5です。 \n今回もあいかわらず、いっぱいしゃべります。\nえー、ブロックにはいろいろと種類があるわけですが。\n\nまれに養分が含まれたブロックというのが \nまじっているのです。\u3000それを<@c=green>養分ブロック</@>とよびます。 \n養分ブロックはこんなかんじでだれでも \n見分けられるようになってます。\u3000ザン！ ",
				// TutorialPage_25
				"<@fm=3></@>分かりやすい！\u3000養分が含まれていると\nキラキラしているなんて、スゲー分かりやすい！\n<@fm=0></@>養分ブロックはふつうのブロックと同じように \nつなげたり掘ったりできます。 \nつなげたときは ふつうのブロックとなにも変わりません。 \n\nでは、掘ったときはどうなるのか？ \n\n<@fm=1></@>ほゆうしている養分をまわりに広げ \n<@c=green>ブロックを進化させてくれる</@>のです！\n<@fm=0></@>よくわからないですか？ \nじゃ、じっさいにその目でたしかめてください。 ",
				// TutorialPage_26
				"さあ、ためしていいですぞ。\n<@c=yellow>キイロ</@>のブロックを掘ってみるのです。",
				// TutorialPage_27
				"養分がまわりのブロックに広がりました！ \n\n今のが、レベル1の養分ブロックです。 \n上下2つのブロックに、養分が広がります。 \n他のレベルも、ひととおり試してみましょうか。\nつぎどうぞ。",
				// TutorialPage_28
				"レベル2は上下左右4つのブロックに広がります。 \n\nレベルのひくい養分ブロックほどたくさん出ます。 \nま、ほゆうしている養分は少ないですが。 \nつぎいってみましょう。 ",
				// TutorialPage_29
				"レベル3は上下左右8つのブロックに広がります。 \n\n出やすさも養分もそこそこで使いやすいですな。 \n\nハイ、つぎ。 ",
				// TutorialPage_30
				"レベル4は3列のブロックに広がります。 \n\nなかなか出ないレアな養分ブロックだけに強力です。 \n弱小勇者などイチッコロでございます。 \nさ、つぎがさいごです。 ",
				// TutorialPage_31
				"<@fm=1></@>レベル5はすべてのブロックに広がります！ \n\nめったに出ませんから、 \nもし出たときはゼヒ活用してください！\n<@fm=0></@>養分ブロックについてはもうOKですな？ \n\nこれで、ムダに掘らずにこうりつ良く \nブロックを進化させることができるでしょう。\nあ、ムダに掘るとどうなってしまうのか、\nまだ説明してませんでしたね。  \nそれは、つぎのトレーニングで。 \n\nともかく、養分ブロックで進化させる \nテクニックを忘れてはなりませんぞ！ ",
				// TutorialPage_32
				"<@fm=2></@>いよいよラストトレーニング…\n………やってみましょう……\nさて、ここまでゆったりはんしんよく気分の\nトレーニングがつづいてまいりましたが……\n<@fm=3></@>とうとう勇者どもがダンジョンに攻め入って来ますよ！\n本気モードで！\u3000100パーセント中の100パーセントで！！ ",
				// TutorialPage_33
				"トレーニング1でかたったよーに勇者どもは、\n魔王ことこの私をとらえようと、ダンジョンにやって来ます。\n私は見つからないように、 \nつねにダンジョンのオクに身をかくしています。",
				// TutorialPage_34
				"<@c=green>やってきた勇者と私のきょりはこのメーターに表示されます。 </@>\n私のところまで勇者がやってきてしまうと、ゲームオーバー。 \nやつら、ほうっておいても動きつづけます。\n私のところへ来るまでに、なんとかやっつけてください。",
				// TutorialPage_35
				"<@c=green>これが勇者のHPです。</@>\nゲージがなくなれば、われわれの勝利ですぞ！ \nダンジョンに魔物を生み出して、勇者のHPをけずるのです。 \n\nかんじんの魔物ですが、ブロックをつなげて生まれると \nいうことは、今までのトレーニングでアホほど説明しましたね。 \nてことで、魔物を生み出したいところですが、その前に。 ",
				// TutorialPage_36
				"<@c=green>この数は破壊神さまがブロックを掘るたびにへります。</@>\nゼロになると、勇者はブロックにたいしてこーげきしてきます。 \nどうこーげきしてくるのか、知りたいですよね。 ",
				// TutorialPage_37
				"<@c=yellow>キイロ</@>いとこです。\u3000れいによってれいのごとくって \nやつです。\u3000では、掘りましょう。 ",
				// TutorialPage_38
				"なんか出ましたね。\u3000この、くるくる回っているのは \n<@c=green>勇者がこーげきしてくるサイン</@>です。 \nこのサインが出ているところを、 \n勇者が<@c=green>オジャマブロック</@>に変えてしまうのです。\nじゃ、あと3回掘ってください。 ",
				// TutorialPage_39
				"勇者がこーげきしてきましたね。 \nこのかたそーなのがオジャマブロックです。\nオジャマブロックは破壊神さまでも掘ることはできません。\nやっかいなこーげきです。 \nでも、そんなオジャマブロックをなんとかする方法が \nいくつかあるのです。\u3000おしえてさしあげましょう。 \nまず、動かす。 \n\nオジャマでないブロックを掘って<@c=green>下におとしたり</@> \n<@c=green>スライドしてヨコにずらせます。 </@>\nじゃ、まずはおとしてみてください。",
				// TutorialPage_40
				"オッケーです。 じゃ、スキマをつくって\nヨコにスライドしてみてください。",
				// TutorialPage_41
				"さすが、破壊神さま。\nスライドそうさもさまになってますな。\nつぎに、つなげて消す。\n<@c=green>つながるブロックのとなりにあればまきこんで消せます。</@>\nハイ、どうぞ。",
				// TutorialPage_42
				"大せいこうです。\nオジャマブロックが2つ消えましたな。\nさらに、養分ブロックで進化させる。\n<@c=green>養分ブロックを使えば、オジャマを土ブロックにできます。</@>\nハイ、どうぞ。",
				// TutorialPage_43
				"オジャマが1つ、土ブロックになりましたな。\n\nさいごに、ドラゴンを生み出して消す。\n<@c=green>とにかくドラゴンブロックをつなげるのです。</@>\nハイ、どうぞ。",
				// TutorialPage_44
				"<@fm=1></@>ソウカイですな！\n\n<@fm=0></@>このよーに、ドラゴンブロックはオジャマだけでなく\n地味にじゃまな土ブロックもかたづけてくれます。\n勇者が私のところへ来る前に、オジャマブロックで\nうまってしまってもゲームオーバーです。 \n勇者のこーげきにめげず、オジャマブロックをいなし、 \nなんとかのりきってください。 \nちなみに、<@c=green>こーげきパターンはいくつかある</@>ようですぞ。 \n勇者のジョブによってあるていど見わけられるとか。 \n<@fm=2></@>とまあ、長々とはなしをしとる間に\nかんじんなことを、わすれてませんか？\n<@fm=3></@>勇者がやって来てるんですよー！！\nウロウロしてかえる、なんてあまくないですぞ！\n<@s=red>テイクアウトオアダイです！</@>\n\nさあ、私がとらえられぬよう、破壊神さま。\n今こそ、本気を出す時です！！ ",
				// TutorialPage_45
				"<@fm=1></@>やりました破壊神さま！\u3000せーかくには、殺りました破壊神さま！ \n勇者をげきたいできるようになれば、いちにんまえの神！ \n<@fm=2></@>ですが、あんしんするにはまだはやいのです。 \nこんかい勇者は1人でしたが、そうはいかないのです。\n<@fm=3></@>ノーマルモードでは、なんと、勇者どもが100人つづけて \nやってくるというのです。\u3000こざかしー！ \n<@fm=2></@>つぎの勇者がしんにゅうしてきてもオジャマブロックはそのまま、\nしかも負けてしまったじてんで、そくゲームオーバーなのです。 \nですが、そんな勇者どももしんにゅうは1人ずつ。 \nレイセイにたいしょすれば、げきたいすることはかのうなはず。\n<@fm=0></@>まあ、言うほどたやすくはないですけど…それでも！ \n破壊神さまなら殺れる！\u3000しんじてオクにこもりつづけますよ。 ",
				// TutorialPage_46
				"<@fm=4></@>破壊神さま……\nすまかれちゃったじゃないですか…！\n<@fm=2></@>このように、魔物がやぶれ、私がつかまり、\n勇者につれさられてしまえば、ジ・エンド。\n<@fm=3></@><@s=red>ゲームオーバーなんですよ！</@>\n\n<@fm=2></@>とりあえず、ブロックがつながるように掘って \nダンジョンに魔物を生み出してみましょう。\nそして、ブロックがグラグラしているあいだも \n掘りまくってコンボをつなげるのです！ \n<@fm=4></@>そうすると、魔物がたくさん生まれて、\n勇者をたたくことができるはずです…ぐふっ。",
				// MenuPage_readTraining
				"ようこそトレーニングへ。\n世界セイフクにやく立つテクニックがまんさいですぞ。",
				// MenuPage_readNormal
				"ここは、破壊神さまにココロゆくまで勇者を倒してもらう、\nそんなかんじのバショとなっております。",
				// MenuPage_readBoss
				"ここは、ボスだけをサクサクときがるにプレイして\nスッキリしてもらう、そんなかんじのバショとなっております。",
				// MenuPage_readSetting
				"ここは、サウンドやダンジョンとパズルのはいちを\nせっていできるバショですぞ。",
				// MenuPage_readExtra
				"<@fd=0></@>エクストラだの。\u3000ツルハシ、やりこむんだな。\nアタシもさいごまでつきあうんだ！\u3000ヒマだし。",
				// NormalResultPage_badRank
				"<@fm=3></@>えええええ！！\u3000そりゃないんじゃないですか、破壊神さま！\nみとめませんぞ、こんなだい1わでウチキリ的てんかいは！\n<@fm=4></@>めんどくさがらずトレーニングをやってください……\nこのままではこんごの私の身が思いやられます…ぐふっ。<@fm=0></@>",
				// NormalResultPage_poorRank
				"<@fm=4></@>破壊神さま…なにコレ…なんですコレ…？\u3000\n\nもういちどトレーニングをやってみるなり、\n弱い勇者でれんしゅうしてみるなりしてくださ…ぐふっ。<@fm=0></@>",
				// NormalResultPage_crapRank
				"<@fm=3></@>ぐはーっ！\u3000こんなカタにはまった、ひとやまいくらの\nぼんよう勇者に、してやられてしまうとは。\n<@fm=4></@>破壊神さまも、ヤキがまわりましたな。\u3000そして、そんな\nあなたさまを、たよりにしてしまった私も、いかどうぶん……ぐふっ。<@fm=0></@>",
				// NormalResultPage_terribleRank
				"<@fm=3></@>アッチョンブリケッ…なぜにこのような\nところで、ドジっておるのですか？\n<@fm=4></@>もう私、ひきずられるのはこりご…ぐふっ。<@fm=0></@>",
				// NormalResultPage_rank
				"<@fm=4></@>破壊神さま、あなたとあゆんだ世界セイフクへのミチ……\n悪いユメ…いや良いユメ見させてもらっ……\n<@fm=3></@>いや、やっぱわるいユメですな！\nけっかがすべてです、けっかが！\n<@fm=4></@>もっとウデをみがいてください、破壊神さま…ぐふっ。<@fm=0></@>",
				// NormalResultPage_hatPage
				"<@fm=4></@>あ、勇者がなんか言っておりますぞ。\u3000何々…？\n「てきしょう、魔王うちとったりーーーーー！」\n<@fm=3></@>…うちとられましたよ、破壊神さま！\u3000こやつら、きっとがいせん\nきこくして、レッツ、パーリィ！\u3000ですよちくしょうめ！\n<@fm=4></@>わけがわからなくなったときはポーズボタンを使ってください。\n勇者のしんにゅうが止まってべんりです…ぐふっ。<@fm=0></@>",
				// NormalResultPage_gameoverPage
				"<@fm=2></@>うーむ、この世には神もホトケもないものか…\nとんでもない！\u3000あなた神さまですぞ！\nしかし、神の力をもうちやぶる勇者の、\nゆうじょう・どりょく・しょうりへのしゅうねん……\n<@fm=4></@>おそるべきですな。\u3000どりょくは私のほうが、してると\n思うんですがね。\u3000そうでしょ破壊神さま。\u3000…ぐふっ。<@fm=0></@>",
				// NormalResultPage_sadPage
				"<@fm=4></@>オロローン…！\u3000魔王もなき出す、勇者の強さ…\nハンカチがなんまいあっても、たりません。\nこれからひどい目にあう私の身にもなってくだ…ぐふっ。<@fm=0></@>",
				// NormalResultPage_sadStand
				"<@fm=3></@><@s=red>オオオオオオオオン！！</@>\n\n<@fm=4></@>今のは、かなしみのおたけびです。\n特殊効果はありません、ただただかなしかったのです。\n……ぐふっ。<@fm=0></@>",
				// NormalResultPage_failPage
				"<@fm=4></@>ザンネンです。\n\n<@fd=4></@>ザンネンなんだ。\n\n<@fm=2></@>あと少しで、世界はわが手の中に\nスッポリおさまったというのに…\n<@fm=3></@><@s=red>すべてパー！</@>\n\n<@fm=2></@>破壊神さま…ここまで来れたということは基本的には、\nあなたのやってきたことは、まちがっていなかったということ。\n<@fm=4></@>破壊神さまならきっとやれると、信じておりますぞ。\n…ぐふっ。<@fm=0></@>",
				// NormalResultPage_comPage
				"ナムアミー。\nおセキハンでもたきましょうか。",
				// NormalEndingPage_com
				"気をゆるめず、つぎなる勇者のしゅうらいにそなえるのです！",
				// NormalEndingPage_fail
				"つぎつぎと、ホネホネにしてしまうのです！",
				// NormalEndingPage_success
				"弱い弱い！\u3000あと、10回ほど生まれ\n変わってからでなおすが、良い！！",
				// NormalEndingPage_allClear
				"おろかなり！\u3000わざわざ、私のまえにひざまずきに\n来るとは、ハッハッハッハッハッ！",
				// NormalEndingPage_combombo
				"ジャーンジャーン！\u3000破壊神さま、勇者めマンマと\nわれらのけいりゃくにはまり、うち死にですぞ！！",
				// NormalEndingPage_OMGresult
				"チョチョイのチョイですな、破壊神さま！\nとるにたらぬ、なんじゃくな勇者でしたね！",
				// EndingPage_winEasy
				"<@fd=0></@>ヘー、ツルハシのくせになかなかやるんだー。<@fm=0></@>",
				// EndingPage_winMiddle
				"<@fd=1></@>ちょっとちょっとツルハシさん、チョーつよいんですけど！<@fm=0></@>",
				// EndingPage_winHard
				"<@fd=3></@>なんだなんだ！\nさっきのはマグレにきまってると思ったのに、やるもんなんだ！<@fm=0></@>",
				// TipsPage_1
				"タッチで掘る。\u3000ブロックを3つつなげて魔物を出す。\nつながったブロックが進化する。\u3000キホン中のキホンですな。",
				// TipsPage_2
				"ブロックはヨコにずらせます。\u3000おとすだけじゃないのです。\nスキマをつくってから、ブロックをスライドするのです！",
				// TipsPage_3
				"魔物をたくさん生むためには、コンボをつなげましょう。\nブロックがグラグラしているあいだが、チャンスですぞ！",
				// TipsPage_4
				"勇者はほうっておくと私のところに来てしまいます。\n時間を止めたいなら、いえマークのボタンをタッチしてくだされ！",
				// TipsPage_5
				"勇者にかんするオトクじょうほう。\n魔法をつかう勇者はランダムにこうげきしてきますぞ。",
				// TipsPage_6
				"勇者にかんするオトクじょうほう。\nけんや魔法をつかわない勇者はヨコにこうげきしてきますぞ。",
				// TipsPage_7
				"勇者にかんするオトクじょうほう。\nけんをつかう勇者はタテにこうげきしてきますぞ。",
				// TipsPage_8
				"ダンジョンとパズルのはいちは\nタイトルがめんのコンフィグで変えられますぞ。",
				// TipsPage_9
				"<@fd=0></@>オジャマブロックのこうりゃくほう。\u3000とにかく動かすんだの。\nスキマを作ってスライドするんだ。\u3000おとしてもいいんだぞ！",
				// TipsPage_10
				"<@fd=0></@>オジャマブロックのこうりゃくほう。\n養分ブロックで土に変えてしまうんだの！",
				// TipsPage_11
				"<@fd=0></@>オジャマブロックのこうりゃくほう。\nブロックがつながるときに、まきこんで消すんだの！",
				// TipsPage_12
				"<@fd=0></@>オジャマブロックのこうりゃくほう。\nドラゴンブロックをつなげていっそうするんだの！",
				// BossResultPage_bossClear
				"<@fm=1></@>おめでとうございます、破壊神さま！\nすべての勇者を倒しましたぞ！<@fm=0></@>",
				// BossResultPage_extraOpen
				"\nエクストラのふういんがとけたようですぞ！\nせっかくなんで、ぜひやってくだされ。",
				// BossResultPage_allGoodSS
				"<@fm=1></@>おめでとうございます、破壊神さま！\nこんどこそ、すべての勇者を倒しましたぞ！\nいつか……、いつかまたお会いしましょう！<@fm=0></@>",
				// BossResultPage_perfectSS
				"<@fm=3></@>SSランクです。\nカンペキです！<@fm=0></@>",
				// BossResultPage_perfectS
				"<@fm=3></@>Sランクです。\nカンペキです！<@fm=0></@>",
				// BossResultPage_goodA
				"<@fm=1></@>Aランクです。\nすばらしい！<@fm=0></@>",
				// BossResultPage_goodB
				"<@fm=0></@>Bランクです。\nこんなもんでしょう。<@fm=0></@>",
				// BossResultPage_badC
				"<@fm=2></@>Cランクです。\nもう少しなんとか…<@fm=0></@>",
				// BossResultPage_badD
				"<@fm=4></@>Dランクです。\nぜつぼうてきです…<@fm=0></@>",
				// TitlePage_save
				"<@fm=1></@><@s=red>おめでとうございます！</@>\n\nたったいま、アナタさまの人生で100マン回目の\nタッチそうさが、行われました！\n<@fm=3></@>…ってそんなわけないでしょうが！\u3000今までがめんを\nタッチしたかいすうなんて、おぼえてられませんよ！\nそこはボタンじゃないんですよ、破壊神さま！\nタッチしても、なにもおこりませんから！\nさっさとゲームをはじめてください。\u3000私だってヒマじゃないんですよ。\nでは、そういうわけでごきげんようサヨウナラ！！",
				// BossEveningPage_1
				"<@fm=3></@>やや、破壊神さま！\u3000またしてもてごわそうな勇者が\nとうじょうです！\u3000エマージェンシー！！",
				// BossEveningPage_2
				"<@fm=1></@>チョチョイのチョイですな、破壊神さま！\nとるにたらぬ、なんじゃくな勇者でしたね！",
				// BossEveningPage_3
				"<@fm=3></@>ちょっとちょっと、破壊神さま！！\u3000やる気あります！？\n\n<@fm=2></@>この勇者、はじめてじゃないでしょう！\u3000破壊神さまならば\nチョーヨユーで、倒せるはずなのです！\n<@fm=4></@>それでは、つぎはよろしくおねがいしますよ…ぐふっ。<@fm=0></@>",
				// BossEveningPage_con2
				"<@fm=3></@>ちょっとちょっと、破壊神さま！！\u3000やる気あります！？\nいくらなんでも時間かかりすぎです！\n<@fm=4></@>この勇者、はじめてじゃないでしょう！\u3000破壊神さまならば\nチョーヨユーで、倒せるはずなのです！\nそれでは、つぎはよろしくおねが…ぐふっ。\n\n<@fm=0></@>",
				// BossPage_activateByPermission
				"<@fm=2></@>あー…なんてことだー。\u3000勇者どもがやってきてしまったではないかー。\nどーしたものやら…うわ…すごいいっぱいいるし。\n<@fd=4></@>う。\u3000うわー。\u3000パパー。\n\n<@fm=3></@>…ん？\u3000そこで私のほうをジッと見つめておる、\nあなたさまは！！\n破壊と創造をつかさどる、われら魔物の神。\nその名も…\n<@fm=1></@><@s=red>破壊神さま！</@>\n\n<@fm=0></@>私は魔王、魔物の王でございます！\n\n<@fd=0></@>アタシは魔王のムスメ！\n\n<@fm=0></@>そこに立ちはだかるにっくき勇者を\nうちほろぼす力、私たち魔物にぜひおかしくだされ。\nいちおう、うかがっておきますがすでに\nトレーニングには、行ってますよね？\nタッチで掘る。\u3000ブロックを3つつなげて魔物を出す。\nこれだけは忘れぬようおねがいします。\n<@fm=3></@>破壊神さまの本気がためされるのです！\nばっちりたのみますぞ！\n<@fd=1></@>きたいしてるんだ、ツルハシ！",
				// BossPage_charge_0
				"<@fm=3></@>破壊神さま、勇者がやってきたようです！\nばっちりたのみますぞ！<@fm=0></@>",
				// BossPage_charge_1
				"<@fm=3></@>破壊神さま、勇者がやってきたようです！\nばっちりたのみますぞ！<@fm=0></@>",
				// BossPage_charge_2
				"<@fm=3></@>破壊神さま、勇者がやってきたようです！\nばっちりたのみますぞ！<@fm=0></@>",
				// BossPage_charge_3
				"<@fm=3></@>破壊神さま、勇者がやってきたようです！\nばっちりたのみますぞ！<@fm=0></@>",
				// BossPage_charge_4
				"<@fm=3></@>破壊神さま、勇者がやってきたようです！\nばっちりたのみますぞ！<@fm=0></@>",
				// BossPage_charge_5
				"<@fm=3></@>破壊神さま、勇者がやってきたようです！\nばっちりたのみますぞ！<@fm=0></@>",
				// BossPage_charge_6
				"<@fm=3></@>破壊神さま、勇者がやってきたようです！\nばっちりたのみますぞ！<@fm=0></@>",
				// BossPage_charge_7
				"<@fm=3></@>破壊神さま、勇者がやってきたようです！\nばっちりたのみますぞ！<@fm=0></@>",
				// BossPage_charge_8
				"<@fm=3></@>破壊神さま、勇者がやってきたようです！\nばっちりたのみますぞ！<@fm=0></@>",
				// BossPage_charge_9
				"<@fm=3></@>む、破壊神さま。\u3000何やらてごわそうな勇者がやってきましたぞ。\nかるくひねりつぶしてしまうのです！<@fm=0></@>",
				// BossPage_charge_10
				"<@fm=3></@>む、破壊神さま。\u3000何やらてごわそうな勇者がやってきましたぞ。\nかるくひねりつぶしてしまうのです！<@fm=0></@>",
				// BossPage_charge_11
				"<@fm=3></@>む、破壊神さま。\u3000何やらてごわそうな勇者がやってきましたぞ。\nかるくひねりつぶしてしまうのです！<@fm=0></@>",
				// BossPage_charge_12
				"<@fm=3></@>む、破壊神さま。\u3000何やらてごわそうな勇者がやってきましたぞ。\nかるくひねりつぶしてしまうのです！<@fm=0></@>",
				// BossPage_charge_13
				"<@fm=3></@>む、破壊神さま。\u3000何やらてごわそうな勇者がやってきましたぞ。\nかるくひねりつぶしてしまうのです！<@fm=0></@>",
				// BossPage_charge_14
				"<@fm=3></@>む、破壊神さま。\u3000何やらてごわそうな勇者がやってきましたぞ。\nかるくひねりつぶしてしまうのです！<@fm=0></@>",
				// BossPage_charge_15
				"<@fm=3></@>む、破壊神さま。\u3000何やらてごわそうな勇者がやってきましたぞ。\nかるくひねりつぶしてしまうのです！<@fm=0></@>",
				// BossPage_charge_16
				"<@fm=3></@>む、破壊神さま。\u3000何やらてごわそうな勇者がやってきましたぞ。\nかるくひねりつぶしてしまうのです！<@fm=0></@>",
				// BossPage_charge_17
				"<@fm=3></@>む、破壊神さま。\u3000何やらてごわそうな勇者がやってきましたぞ。\nかるくひねりつぶしてしまうのです！<@fm=0></@>",
				// BossPage_charge_18
				"<@fm=3></@>む、破壊神さま。\u3000何やらてごわそうな勇者がやってきましたぞ。\nかるくひねりつぶしてしまうのです！<@fm=0></@>",
				// BossPage_charge_19
				"<@fm=3></@>む、破壊神さま。\u3000何やらてごわそうな勇者がやってきましたぞ。\nかるくひねりつぶしてしまうのです！<@fm=0></@>",
				// BossPage_charge_20
				"<@fm=3></@>む、破壊神さま。\u3000何やらてごわそうな勇者がやってきましたぞ。\nかるくひねりつぶしてしまうのです！<@fm=0></@>",
				// BossPage_charge_21
				"<@fm=3></@>む、破壊神さま。\u3000何やらてごわそうな勇者がやってきましたぞ。\nかるくひねりつぶしてしまうのです！<@fm=0></@>",
				// BossPage_charge_22
				"<@fm=3></@>む、破壊神さま。\u3000何やらてごわそうな勇者がやってきましたぞ。\nかるくひねりつぶしてしまうのです！<@fm=0></@>",
				// BossPage_charge_23
				"<@fm=3></@>む、破壊神さま。\u3000何やらてごわそうな勇者がやってきましたぞ。\nかるくひねりつぶしてしまうのです！<@fm=0></@>",
				// BossPage_charge_24
				"<@fm=3></@>む、破壊神さま。\u3000何やらてごわそうな勇者がやってきましたぞ。\nかるくひねりつぶしてしまうのです！<@fm=0></@>",
				// Ending_001_charge_0
				"なるほどなるほど。\u3000ま、このていどの勇者ならばザツな\n掘りかたでも、イキオイでいけてしまうもんですがね。\nいや、勝てばよかろうなのだと、私も思っております。",
				// Ending_002_charge_0
				"ふー、なんとか勇者をふんさいできたようですな。\nあんまりソワソワさせないでください。",
				// Ending_003_charge_0
				"<@fm=1></@>しぼうかくにん！！\n破壊神さま、われらの勝利ですぞ！<@fm=0></@>",
				// Ending_004_charge_0
				"<@fm=1></@>やりますな、破壊神さま！\u3000どのようなゆうしゃも\nようしゃせずかくじつに、うち負かすとは！<@fm=0></@>",
				// Ending_005_charge_0
				"<@fm=3></@>オオーン！！\u3000私たちの勝ちですぞ！\u3000思ったより\n時間かかっちゃいましたかな。\u3000そうでもないですか？\n<@fm=1></@>破壊神さま！\u3000やはりあなたが、ナンバー1です！\nデキる神と出会えてよかった。\u3000私のウンにさちあれ。<@fm=0></@>",
				// Ending_006_charge_0
				"<@fd=0></@>あらら、ざんねんながらゲームオーバーなんだ。\n\n勇者のほうだけど。\n\n<@fm=1></@>いや、ごくろーさまでした破壊神さま！\u3000じゃ、つぎの\n勇者もこんなかんじで、よろしくおねがいしますね。",
				// Ending_007_charge_0
				"<@fm=1></@>あーザンネン！\u3000ザンネン！\u3000でも勇者しょくんは、さいごまで\n良くガンバリました！\u3000負けてくいなしでしょう！\n<@fd=1></@>アタシ知ってる。\u3000カンドウをありがとうってやつなんだ。\nユウキをもらったって、やつなんだー。<@fm=0></@>",
				// Ending_008_charge_0
				"<@fm=3></@>ビクトリー！\u3000破壊神さま、これにてこのステージ……\nさく\u3000せん\u3000かん\u3000りょう！\n<@fm=0></@>勇者たちも、破壊神さまのまがまがしさに\nおそれをなして、しまいましたかな？\n<@fm=1></@>もうすこし、倒しがいのある勇者を相手にして\n世界セイフクの、フィナーレにしたいとこですな！<@fm=0></@>",
				// Ending_009_charge_0
				"<@fd=1></@>ぷっ。\u3000チカラもマリョクもアタシの、あしもとにもおよばない\n勇者なんだ。\u3000あと、カオもプロポーションもせーかくも！\n<@fm=2></@>…ムスメよ。\u3000うかれているヒマはないぞ。\u3000これから、\n勇者とわれら魔物の、シユウをけっするバトルがはじまるのだ…\n破壊神さま。\u3000地上のテイサツぶたいが、ツブヤイターにて\nラスト勇者どものじょうほうを、おくってまいりました。\n<@fm=3></@>かつてない強さの勇者が、しゅうらいするとの知らせ！！\n\n破壊神さま！\u3000この勇者ども全てうち倒したその時！\nあんこくの未来はおとずれるのです！！\n<@fd=3></@>おー！\u3000クライマックスなんだ！<@fm=0></@>",
				// Ending_010_charge_0
				"<@fm=0></@>いやー、破壊神さま！\n\n<@fm=1></@>今回の世界セイフクも、ホントにエキサイティングでしたな！！\n\n<@fd=1></@>死ぬかとおもったしね！\n\n<@fm=0></@>フフフフフ……\n\n<@fm=1></@>フハハハハハハハ……\n\n<@s=red>やはり！！</@>\n\n<@fd=2></@>うお？\n\n<@fm=0></@>私たちと破壊神さまがいるかぎり、\n\n<@fd=3></@>！！\n\n<@fm=3></@>世界にへいわは……\n\n<@fd=3></@>へ、へいわは……\n\n<@fm=1></@><@s=red>おとずれなぁーーーーーい！</@>\n\n<@fd=1></@>ぎゃーーーーー！\nへいわはおとずれなぁーーーーーい！<@fm=0></@>",
				// YesOrNoString_yes
				"はい",
				// YesOrNoString_no
				"いいえ",
				// SavePage_maked
				"セーブデータを作成します。",
				// SavePage_makeNg
				"セーブデータの作成・保存に失敗しました。\n空き容量を確認してください。",
				// SavePage_saveNg
				"セーブデータの作成・保存に失敗しました。",
				// SavePage_loadNg
				"セーブデータの読み込みに失敗しました。",
				// MenuPage_tutorial1
				"トレーニング1\nブロックの壊し方",
				// MenuPage_tutorial2
				"トレーニング2\nブロックの進化",
				// MenuPage_tutorial3
				"トレーニング3\nブロックのずらし方",
				// MenuPage_tutorial4
				"トレーニング4\nコンボの効果",
				// MenuPage_tutorial5
				"トレーニング5\n養分ブロック",
				// MenuPage_tutorial6
				"トレーニング6\nオジャマブロック",
				// MenuPage_normal
				"ノーマル",
				// MenuPage_boss
				"ボスアタック",
				// MenuPage_training
				"トレーニング",
				// MenuPage_extra
				"エクストラ",
				// MenuPage_back
				"もどる",
				// MenuPage_config
				"コンフィグ",
				// MenuPage_bgmOn
				"BGMオン",
				// MenuPage_bgmOff
				"BGMオフ",
				// MenuPage_seOn
				"SEオン",
				// MenuPage_seOff
				"SEオフ",
				// MenuPage_easyControl
				"右手で操作",
				// MenuPage_easyControlReverse
				"左手で操作",
				// MenuPage_extraStage
				"ステージ ",
				// MenuPage_startExtra
				"ボスアタック・スタート",
				// MenuPage_title
				"タイトルへ",
				// MenuPage_resume
				"ゲームにもどる",
				// StringTable_sontaAminaSama
				"そのほかの みなさん",
				// StringTable_left
				"攻ゲキまで",
				// StringTable_dig
				"掘",
				// ($ID_END_string)
				"※※※このIDは必ず最後にしてください※※※",
			}
		};

		// accessor
		public static string Get(UIStringID id)
		{
			// The lookup is a plain positional index into the selected row, with no search, no
			// fallback to another language and no formatting. Example: if YesOrNoString_yes casts
			// to index k, this returns "YES" while English is selected and "はい" after switching to
			// Japanese, since both rows hold those texts at position k. That works only while both
			// rows list their entries in the same order as the UIStringID values. Adding a string
			// to one row but not the other shifts every later ID in that row. An ID whose int
			// value is negative or past the row's end throws IndexOutOfRangeException.
			return(currentTable[(int)id]);
		}

		// property
		public static UILanguage UILanguage
		{
			// Assigning replaces the whole selected row in one step, so the next Get for any ID
			// returns text in the new language. Strings a caller fetched before the switch still
			// refer to entries of the old row, so they stay in the old language until they are
			// fetched again through Get.
			set{
			    // Assigning the language that is already active does nothing beyond this
			    // comparison. currentTable keeps pointing at the same row, so repeated assignments
			    // of one value have no visible effect.
			    if( currentLanguageId != value ){
					// The ID is stored before the row lookup because the next statement reads it
					// as the row index. Keeping the two assignments together means
					// currentLanguageId always names the row that currentTable holds.
					currentLanguageId = value;
					// Casts the language to int and takes that row of textTable; a value with no
					// matching row throws IndexOutOfRangeException. Example: with English active
					// as row 0, assigning Japanese, which must cast to 1 for the table's layout,
					// points currentTable at the second row. Every later Get then returns the
					// Japanese text at the same positions as before.
					currentTable      = textTable[(int)currentLanguageId];
				}
			}
			// Returns the stored ID rather than deriving it from currentTable, so it reports
			// exactly the value the static constructor set or the setter last accepted.
			get{
				return(currentLanguageId);
			}
		}

		// static constructor
		static UIStringTable()
		{
            // C# runs static field initializers, including the whole textTable literal, before
            // this constructor body, so textTable is fully built by the time a row is picked
            // below. Inside this class, UILanguage names both the enum type and the static
            // property of that type. C#'s rule for a member whose name and type name are the same
            // lets UILanguage.English reach the enum member here.
            defaultLanguageId	= UILanguage.English;

			// Both fields are set directly instead of through the UILanguage setter. Before this
			// assignment, currentLanguageId still holds the enum's default zero value, and the
			// setter skips its work when the new value equals that one. If English were that zero
			// value, going through the setter would leave currentTable null, and the first Get
			// would throw NullReferenceException.
			currentLanguageId	= defaultLanguageId;
			// Seeds the cached row from the default language, so Get works on first use without
			// any call to the UILanguage setter. With English selected, this is the first row of
			// textTable, since the table's layout requires English to cast to 0.
			currentTable		= textTable[(int)currentLanguageId];
		}
	}
}
