/*
 * Reads and writes one named server parameter through session RPC calls, converting values with
 * the given serializer. The form with one type argument stores a value per parameter target; the
 * form with two adds the mapper's instance string as a further RPC argument.
 */
using CIA_CSS;
using EvneZo.Serialization;
using EvneZo.Parameters;
using EvneZo.Mapping;

namespace EvneZo.Parameters.VC
{
	public class ParameterSettingRepository<TParameter> : IParameterSettingRepository<TParameter>
	{
		ICSS_Session _session;
		readonly string _parameter_name;
		ISerializer<TParameter> _serializer;

		public void Set(ParameterTarget target, TParameter parameter)
		{
		  // A null serialization is sent as "@" rather than as null.
		  var parms = new object[]
      {
        _parameter_name, _serializer.Serialize(parameter) ?? "@", target.ToParameterString()
      };
			_session.CallRPCStr("CIAVMRPC SETPAR", parms);
		}

    public TParameter Get(ParameterTarget target)
    {
      var parms = new object[]
      {
        _parameter_name, target.ToParameterString()
      };
      var text = _session.CallRPCStr("CIAVMRPC GETPAR", parms);
      // Whatever text the RPC returns goes straight to the serializer, so its Deserialize decides
      // how empty or missing values come back.
      return _serializer.Deserialize(text);
    }

		public ParameterSettingRepository(ICSS_Session session, string parameter_name, ISerializer<TParameter> serializer)
		{
			_session = session;
			_parameter_name = parameter_name;
			_serializer = serializer;
		}
	}

	public class ParameterSettingRepository<TParameter, TInstance> : IParameterSettingRepository<TParameter, TInstance>
	{
		ICSS_Session _session;
		readonly string _parameter_name;
		ISerializer<TParameter> _serializer;
		IMapper<TInstance, string> _inst_to_string_mapper;

		public void Set(ParameterTarget target, TInstance instance, TParameter parameter)
		{
		  var parms = new object[]
      {
        _parameter_name, _serializer.Serialize(parameter) ?? "@", target.ToParameterString(), _inst_to_string_mapper.Map(instance)
      };
			_session.CallRPCStr("CIAVMRPC SETPAR", parms);
		}

    public TParameter Get(ParameterTarget target, TInstance instance)
    {
      // Get sends the instance string followed by a fixed "B" argument, which Set does not send.
      var parms = new object[]
      {
        _parameter_name, target.ToParameterString(), _inst_to_string_mapper.Map(instance), "B"
      };
      var text = _session.CallRPCStr("CIAVMRPC GETPAR", parms);
      return _serializer.Deserialize(text);
    }

		public ParameterSettingRepository(ICSS_Session session, string parameter_name, ISerializer<TParameter> serializer, IMapper<TInstance, string> instance_to_string_mapper)
		{
			_session = session;
			_parameter_name = parameter_name;
			_serializer = serializer;
			_inst_to_string_mapper = instance_to_string_mapper;
		}
	}
}
