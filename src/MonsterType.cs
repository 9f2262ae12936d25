/*
 * Nine monster kinds plus Max; numbering differs from BlockType, so casts between them don't
 * match.
 */
namespace Mellavia{
	public enum MonsterType{
		Element,
		Moss,
		Insect,
		Lizard,
		Lilith,
		Demon,
		Golem,
		Lady,
		Dragon,
		Max,
	};
}
