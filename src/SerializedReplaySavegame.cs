/*
 * Metadata for one saved replay: id, name, write time in ticks, scoring outcome, score, and the
 * minimum and maximum position as float3 triples.
 */
using ProtoBuf;

[ProtoContract]
public class SerializedReplaySavegame
{
    [ProtoMember(1)]
    public string id;

    [ProtoMember(2)]
    public string name;

    [ProtoMember(3)]
    public long lastWriteTimeTicks;

    [ProtoMember(4)]
    public ScoringResult scoringResult;

    [ProtoMember(5)]
    public int score;

    [ProtoMember(6)]
    public ProtoBuf.UnityDataTypes.float3 positionMin;

    [ProtoMember(7)]
    public ProtoBuf.UnityDataTypes.float3 positionMax;
}
