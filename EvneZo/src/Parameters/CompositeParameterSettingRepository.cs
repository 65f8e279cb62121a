/*
 * Routes parameter settings to one sub-repository per instance key, so the same parameter can be
 * stored separately for each instance. Set throws ArgumentException for an instance with no
 * sub-repository, while Get returns default(TParameter) for it, for example null when the
 * parameter is a class.
 */
using System;
using System.Collections.Generic;

namespace EvneZo.Parameters
{
	class CompositeParameterSettingRepository<TParameter, TInstance>
		: IParameterSettingRepository<TParameter, TInstance>
	{
		IDictionary<TInstance, IParameterSettingRepository<TParameter>> _sub_repos;

		public void Set(ParameterTarget target, TInstance instance, TParameter parameter)
		{
			IParameterSettingRepository<TParameter> repo;
			if (!_sub_repos.TryGetValue(instance, out repo))
			{
				throw new ArgumentException("Unsupported instance type");
			}
			repo.Set(target, parameter);
		}

		public TParameter Get(ParameterTarget target, TInstance instance)
		{
			IParameterSettingRepository<TParameter> repo;
			TParameter ret = default(TParameter);
			if (_sub_repos.TryGetValue(instance, out repo))
			{
				ret = repo.Get(target);
			}
			return ret;
		}

		internal CompositeParameterSettingRepository(IDictionary<TInstance, IParameterSettingRepository<TParameter>> subRepositories)
		{
			if (subRepositories == null)
			{
				throw new ArgumentNullException("subRepositories");
			}
			_sub_repos = subRepositories;
		}
	}
}
