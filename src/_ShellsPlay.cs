// TEMPORARY shells (Play-types helper replaces these)
public struct PLAYER{} public struct INPUTDATA{} public struct TEAM{} public struct BALL{} public struct FORMATION{} public struct AI{}
